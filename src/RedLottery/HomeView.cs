using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace RedLottery
{
    /// <summary>
    /// Main page: today's rounds, one row each, the winners ticker and the way to the rules and
    /// the history.
    /// </summary>
    public class HomeView : NoticeBasedView
    {
        [SerializeField]
        private UIList _questList;

        [SerializeField]
        private Button _ruleButton;

        [SerializeField]
        private Button _historyButton;

        [SerializeField]
        private Button _closeButton;

        public IList<UserQuest> userQuests
        {
            set { _questList.ReplaceAll(value); }
        }

        public new void Init()
        {
            base.Init();
            _questList.itemRendererType = typeof(QuestListItemView);

            _ruleButton.onClick.AddListener(delegate () {
                contextDispatcher.Dispatch(LotteryEventType.RuleOpenReq);
            });

            _historyButton.onClick.AddListener(delegate () {
                contextDispatcher.Dispatch(LotteryEventType.HistoryOpenReq);
            });

            _closeButton.onClick.AddListener(Close);
        }

        /// <summary>
        /// Redraws the row of a user quest of the current list.
        /// </summary>
        public void UpdateUserQuest(UserQuest userQuest)
        {
            _questList.ReplaceItem(userQuest);
        }
    }
}
