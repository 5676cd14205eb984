#if UNITY_ANDROID
using UnityEngine;
using UnityEngine.UI;
using Zalrevik;

namespace RedGift {
  public class ExchangeIcon : RedGiftBaseView {
    public Text BalanceText;
    public Animation Animation;
    public Button Button;
    bool _isActive;
    public static bool isWaitToTakeStateOn = false;

    [Inject(strange.extensions.context.api.ContextKeys.CONTEXT_DISPATCHER)]
    public strange.extensions.dispatcher.eventdispatcher.api.IEventDispatcher contextDispatcher { get; set; }
    [Inject]
    public RedGiftManager redGiftManager { get; set; }

    public void Init() {
      RedGiftViewStateCallBackOn = false;
      SetBalance(0);
      SetAnimationPlay(false);
      Button.onClick.AddListener(() => {
        SetAnimationPlay(false);
        contextDispatcher.Dispatch(RedGiftEvents.ExchangeGemOpenReq);
      });
      ChangeIconState();
    }
    public void ChangeIconState() {
      if (redGiftManager.isWaitToTakeRedGift) {
        Button.onClick.RemoveAllListeners();
        if (isWaitToTakeStateOn) {
          transform.Find("Button").GetComponent<Image>().sprite = Resources.Load("SquareUiSpirte/waitToTake", typeof(Sprite)) as Sprite;
          transform.Find("Button").GetChild(0).gameObject.SetActive(false);
          Button.onClick.AddListener(() => {
            RedGiftManager.giveupTimes = 0;
            redGiftManager.RedType = 2;
            contextDispatcher.Dispatch(RedGiftEvents.AcceptReq);
          });
        } else {
          transform.Find("Button").GetComponent<Image>().sprite = Resources.Load("SquareUiSpirte/balance_icon", typeof(Sprite)) as Sprite;
          transform.Find("Button").GetChild(0).gameObject.SetActive(true);
          Button.onClick.AddListener(() => {
            SetAnimationPlay(false);
            contextDispatcher.Dispatch(RedGiftEvents.ExchangeGemOpenReq);
          });
        }
        transform.Find("Button").transform.localEulerAngles = Vector3.zero;
        transform.Find("Button").GetComponent<Image>().SetNativeSize();
        if (gameObject.activeInHierarchy) {
          SetAnimationPlay(true);
        }
      }
    }

    public void SetBalance(double balance) {
      BalanceText.text = string.Format("{0:N}", balance);
    }

    public void OnActive() {
      _isActive = true;
    }

    public void onShow() {
      if (_isActive) {
        SetAnimationPlay(true);
        Show();
      }
    }

    public void onHide() {
      SetAnimationPlay(false);
      Hide();
    }

    public void SetAnimationPlay(bool value) {
      if (value) {
        Animation.Play();
      } else {
        Animation.Stop();
      }
    }

    public void SetWaitToTakeState() {
      if (redGiftManager.isWaitToTakeRedGift) {
        ChangeIconState();
      }
    }
  }
}
#endif
