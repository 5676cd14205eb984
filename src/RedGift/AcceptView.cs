/*
 * Runs the accept popup of the red gift flow. Init wires its two buttons, OnOpen configures the
 * view each time it opens, and the clicks become AcceptReq or GiveUpReq events on the context
 * dispatcher for RedGiftManager to handle. When the manager's wait-to-take mode is on, giving up
 * does not close the view. Instead, WaitToTake_RedGiftDG shrinks the centre panel, dispatches the
 * events that switch the box icon and start the manager's lock, and then hides the view.
 * ResetRedGift undoes that animation on a later open.
 */
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace RedGift
{
    public class AcceptView : RedGiftBaseView
    {
        [SerializeField]
        private Button openButton;

        [SerializeField]
        private Button giveUpButton;

        [SerializeField]
        private GameObject FirstMaskImg;

        [Inject(ContextKeys.CONTEXT_DISPATCHER)]
        public IEventDispatcher contextDispatcher { get; set; }

        [Inject]
        public RedGiftManager redGiftManager { get; set; }

        public void Init()
        {
            // Listeners are removed first, so calling Init more than once still leaves each button
            // with a single handler.
            openButton.onClick.RemoveAllListeners();
            giveUpButton.onClick.RemoveAllListeners();
            openButton.onClick.AddListener(OnOpenButtonClick);
            giveUpButton.onClick.AddListener(OnGiveUpButtonClick);
        }

        protected override void OnOpen()
        {
            base.OnOpen();
            if (redGiftManager.isWaitToTakeRedGift)
            {
                ResetRedGift(); //必须在需要启动领取领取功能是才重置图标的状态
            }
            giveUpButton.gameObject.SetActive(false);
            // The give-up button stays hidden for 2 seconds. Invoke finds the method by its name
            // string, so renaming ShowGiveUpButton would silently stop the button from appearing.
            Invoke("ShowGiveUpButton", 2f);

            contextDispatcher.Dispatch(RedArena.ArenaEventType.SetDenfenseViewHide);

            //更新本地弹窗，判断show哪个图片
            if (redGiftManager.balance == 0)
            {
                // FirstMaskImg is shown only when the bag balance is zero, which also covers the
                // case where no bag info has arrived yet.
                FirstMaskImg.SetActive(true);
                return;
            }
            FirstMaskImg.SetActive(false);
        }

        private void ShowGiveUpButton()
        {
            giveUpButton.gameObject.SetActive(true);
        }


        /// <summary>
        /// 关闭领奖弹窗。
        /// 不开打封禁领奖时限功能：直接关闭被界面，允许继续检查
        /// 开打封禁领奖时限功能：直接关闭被界面不允许，直接等待动作类执后别关闭
        /// </summary>
        private void OnGiveUpButtonClick()
        {
            //不开打封禁领取时限功能
            if (!redGiftManager.isWaitToTakeRedGift)
            {
                gameObject.SetActive(false);
            }
            contextDispatcher.Dispatch(RedGiftEvents.GiveUpReq);
        }

        private void OnOpenButtonClick()
        {
            RedGiftManager.giveupTimes = 0; //失去挽留机会，下次glink监听不弹挽留
            gameObject.SetActive(false);
            contextDispatcher.Dispatch(RedGiftEvents.AcceptReq);
        }

        /// <summary>
        /// 待领取功能回调
        /// 矩阵缩小然后飞盒子，然后发事件隐藏界
        /// </summary>
        public void WaitToTake_RedGiftDG()
        {
            GetComponent<Image>().color = new Color(0, 0, 0, 0);
            transform.Find("Center").DOScale(Vector3.zero, 0.6f).OnComplete(() =>
            {
                //发送消息切换右下角盒子顶部，准备点击打开待领取的信封
                contextDispatcher.Dispatch(RedGiftEvents.WaitToTake_ChangeBoxIconClickCallBack);
                //发送信息启动锁定
                contextDispatcher.Dispatch(RedGiftEvents.WaitToTake_StartLock);
                gameObject.SetActive(false);
            });
        }


        internal void ResetRedGift()
        {
            transform.Find("Center").localScale = Vector3.one;
            transform.Find("Center").localPosition = Vector3.zero;
            GetComponent<Image>().color = new Color(0, 0, 0, 0.7843f);
        }
    }
}
