using strange.extensions.mediation.impl;

namespace TinyFarmCashOut
{
    /// <summary>
    /// Routes the hall's cash-out events to the panels CashOutUIMainView hosts.
    /// </summary>
    public class CashOutUIMainMediator : EventMediator
    {
        [Inject]
        public CashOutUIMainView view { get; set; }

        public override void OnRegister()
        {
            dispatcher.AddListener(FarmEventType.HallOpenDailyRequsetPanel, OpenDailyQuestPanel);
            dispatcher.AddListener(FarmEventType.HallOpenCalendarPanel, OpenCalenderPanel);
            dispatcher.AddListener(FarmEventType.HallOpenFertilizerPanel, OpenFertilizerPanel);
            dispatcher.AddListener(FarmEventType.HallOpenOrderFormRecordPanel, OpenOrderFormRecordPanel);
        }

        /// <summary>
        /// OpenPanel shows the panel and asks for its data. Raising this object to the last sibling
        /// draws the panels above the rest of the hall.
        /// </summary>
        private void OpenDailyQuestPanel()
        {
            view.DailyQuestPanel.OpenPanel();
            transform.SetAsLastSibling();
        }

        private void OpenCalenderPanel()
        {
            view.CalenderPanel.OpenPanel();
            transform.SetAsLastSibling();
        }

        private void OpenFertilizerPanel()
        {
            view.FertilizetPanel.OpenPanel();
            transform.SetAsLastSibling();
        }

        private void OpenOrderFormRecordPanel()
        {
            view.OrderFormRecordPanel.ShowPanel();
            transform.SetAsLastSibling();
        }
    }
}
