/*
 * Tells the player that another user took an amount from them. Closing it makes the mediator
 * enable the home view's revenge button. The detail button dispatches DefenseRecordOpenReq, whose
 * handler opens the home view and thereby closes this notice.
 */
using UnityEngine;
using UnityEngine.UI;

namespace RedArena
{
    public class DefenseNoticeView : ArenaBaseView
    {
        [SerializeField]
        private Button _closeButton;

        [SerializeField]
        private Button _detailButton;

        [SerializeField]
        private Text _noticeText;

        private string _noticePattern = "您在世界抢夺中被用户{0}抢走了{1:F}元";

        public void Init()
        {
            _closeButton.onClick.AddListener(() => {
                Close();
                contextDispatcher.Dispatch(ArenaEventType.SetRevangeActive);// 设置显示报仇按钮
            });

            _detailButton.onClick.AddListener(() =>
            {
                contextDispatcher.Dispatch(ArenaEventType.DefenseRecordOpenReq);
            });

            // The single-argument call picks the string overload and simply clears the text.
            SetNotice(""); // init notice string
        }

        public void SetNotice(object user,object amount)
        {
            // The amount is formatted fixed-point, e.g. 3.5 shows as 3.50.
            SetNotice(string.Format(_noticePattern, user, amount));
        }

        public void SetNotice(string text)
        {
            _noticeText.text = text;
        }
    }
}
