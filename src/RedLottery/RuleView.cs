/*
 * Rules panel. Init wires the close button to request the home panel, then loads the title and
 * body from the bound message accessor by key. The setters write straight through to the Text
 * components.
 */
using UnityEngine;
using UnityEngine.UI;

using strange.extensions.mediation.impl;

namespace RedLottery
{
    public class RuleView : LotteryBaseView
    {
        [SerializeField]
        private Button _closeButton;

        [SerializeField]
        private Text _titleText;

        [SerializeField]
        private Text _bodyText;

        private string _title;
        public string title
        {
            get
            {
                return _title;
            }

            set
            {
                _title = value;
                _titleText.text = _title;
            }
        }

        private string _body;
        public string body
        {
            get
            {
                return _body;
            }

            set
            {
                _body = value;
                _bodyText.text = _body;
            }
        }

        /// <summary>
        /// Needs MessageSourceAccessor to be bound already. Each call adds another click listener.
        /// </summary>
        public void Init()
        {
            _closeButton.onClick.AddListener(delegate () {
                contextDispatcher.Dispatch(LotteryEventType.HomeOpenReq);
            });

            MessageSourceAccessor messageSourceAccessor = StrangeIocUtils.GetInstance<MessageSourceAccessor>();
            title = messageSourceAccessor.GetMessage("RedLottery.RuleTitle");
            body = messageSourceAccessor.GetMessage("RedLottery.RuleBody");
        }
    }
}
