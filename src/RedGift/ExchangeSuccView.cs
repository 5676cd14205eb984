#if UNITY_ANDROID
using strange.extensions.mediation.impl;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;

namespace RedGift {
  public class ExchangeSuccView : RedGiftBaseView {
    public Button CloseButton;
    public Text OrderNumText;
    public Text AccountText;

    [Inject(strange.extensions.context.api.ContextKeys.CONTEXT_DISPATCHER)]
    public strange.extensions.dispatcher.eventdispatcher.api.IEventDispatcher contextDispatcher { get; set; }
    public void Init() {
      SetOrderNum("");
      SetAccount("");
      CloseButton.onClick.AddListener(OnCloseButtonClick);
    }

    private void OnCloseButtonClick() {
      Hide();
    }

    public void SetOrderNum(object value) {
      OrderNumText.text = string.Format("{0}", value);
    }

    public void SetAccount(object value) {
      AccountText.text = string.Format("{0}(已绑定)", value);
    }
  }
}
#endif
