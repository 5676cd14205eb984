/*
 * Renders one UserQuest row for a UIList. Setting data only raises a flag, and the next Update
 * redraws once, so several sets in one frame cost a single redraw. UpdateVisuals picks the texts,
 * button sprite, colors and state image from the quest's state, whether the user joined and the
 * quest's progress. The join button dispatches UserQuestJoinReq.
 */
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

using strange.extensions.dispatcher.eventdispatcher.api;

using Zalrevik.Mui;

namespace RedLottery
{
    public class QuestListItemView : MonoBehaviour, IItemRenderer
    {
        /// <summary>
        /// Indexed by (int)questState, as is _textStateColors, so each needs an entry for every
        /// QuestState value. _buttonStateSprites is indexed 0 to 2.
        /// </summary>
        [SerializeField]
        [FormerlySerializedAs("questStateSprites")]
        private Sprite[] _questStateSprites;

        [SerializeField]
        [FormerlySerializedAs("buttonStateSprites")]
        private Sprite[] _buttonStateSprites;

        [SerializeField]
        [FormerlySerializedAs("textStateColors")]
        private Color[] _textStateColors;

        [SerializeField]
        [FormerlySerializedAs("joinButton")]
        private Button _joinButton;

        [SerializeField]
        [FormerlySerializedAs("roundText")]
        private Text _roundText;

        [SerializeField]
        [FormerlySerializedAs("timeText")]
        private Text _timeText;

        [SerializeField]
        [FormerlySerializedAs("progressText")]
        private Text _progressText;

        [SerializeField]
        [FormerlySerializedAs("questStateImage")]
        private Image _questStateImage;

        [SerializeField]
        [FormerlySerializedAs("rewardCashText")]
        private Text _rewardCashText;

        [SerializeField]
        [FormerlySerializedAs("userNumberText")]
        private Text _userNumberText;

        // 待需要再刷新界面数据
        private bool m_DelayedUpdateVisuals = true;

        private UserQuest _data;
        public object data
        {
            get
            {
                return _data;
            }
            set
            {
                // A non-null value that is not a UserQuest throws InvalidCastException. A null
                // value is accepted and draws nothing.
                _data = (UserQuest)value;
                m_DelayedUpdateVisuals = true;
            }
        }

        void Awake()
        {
            _joinButton.onClick.AddListener(OnJoinButtonClick);
        }

        /// <summary>
        /// The event is dispatched without a payload, so it does not say which row's quest was
        /// clicked.
        /// </summary>
        private void OnJoinButtonClick()
        {
            IEventDispatcher dispatcher = StrangeIocUtils.GetContextDispatcher();
            dispatcher.Dispatch(LotteryEventType.UserQuestJoinReq);
        }

        void Update()
        {
            // The flag starts true, so the first Update also calls UpdateVisuals, which returns
            // early while data is null.
            if (m_DelayedUpdateVisuals)
            {
                m_DelayedUpdateVisuals = false;
                UpdateVisuals();
            }
        }

        private void UpdateVisuals()
        {
            if (_data == null)
            {
                return;
            }

            // Button sprite index: 0 for pending and finished quests, 1 for a running quest not
            // yet joined, 2 for a running joined quest. Joining is enabled only while the quest is
            // running.
            bool isEnableToJoin = false;
            int buttonStateIndex = 0;
            string timeStateMsg = "";
            string progressMsg = "";

            if (_data.questState == QuestState.Pending)
            {
                isEnableToJoin = false;
                timeStateMsg = "可参与";
                progressMsg = "";
            }
            else if (_data.questState == QuestState.Running)
            {
                // 大前提
                isEnableToJoin = true;
                timeStateMsg = "正在进行";

                if (_data.IsJoined)
                {
                    progressMsg = "等待开奖";
                    buttonStateIndex = 2;
                }
                else
                {
                    buttonStateIndex = 1;

                    if (_data.IsProgressFinished)
                    {
                        progressMsg = "您已达成抽奖条件";
                    }
                    else
                    {
                        // For example, a progressRemaining of 3 shows "距离可参与还需领取3个红包".
                        progressMsg = string.Format("距离可参与还需领取{0}个红包", _data.progressRemaining);
                    }
                }
            }
            else if (_data.questState == QuestState.Finished)
            {
                isEnableToJoin = false;
                timeStateMsg = "已结束";

                if (_data.IsJoined)
                {
                    progressMsg = "未中奖,请明天再来";
                }
                else
                {
                    progressMsg = "未参与抽奖";
                }
            }

            Sprite buttonState = _buttonStateSprites[buttonStateIndex];
            _rewardCashText.text = string.Format("{0}元", _data.questRewardAmount);
            _userNumberText.text = string.Format("{0}名", _data.questRewardUserNumber);

            _roundText.text = string.Format("t{0}h", _data.questRoundNumber);
            _timeText.text = string.Format("{0:HH:mm}-{1:HH:mm}{2}", _data.questBeginTime, _data.questEndTime, timeStateMsg);
            // The time color and the state image share the same questState index.
            _timeText.color = _textStateColors[(int)_data.questState];

            _joinButton.enabled = isEnableToJoin;
            _joinButton.image.sprite = buttonState;

            _progressText.text = progressMsg;

            _questStateImage.sprite = _questStateSprites[(int)_data.questState];
        }

        private void UpdateCachedReferences() { }
    }
}
