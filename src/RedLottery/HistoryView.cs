using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace RedLottery
{
    /// <summary>
    /// The player's past rounds, one row each, with the winners ticker.
    /// </summary>
    public class HistoryView : NoticeBasedView
    {
        [SerializeField]
        private UIList _historyList;

        [SerializeField]
        private Button _closeButton;

        public new void Init()
        {
            base.Init();
            _historyList.itemRendererType = typeof(QuestListItemView);

            // Closing the history returns to the home page.
            _closeButton.onClick.AddListener(delegate () {
                contextDispatcher.Dispatch(LotteryEventType.HomeOpenReq);
            });
        }

        public void SetHistoryItems(IList<UserQuest> userQuests)
        {
            _historyList.ReplaceAll(userQuests);
        }
    }
}
