#if UNITY_ANDROID
using strange.extensions.mediation.impl;
using System;

namespace RedGift {
  public class RedGiftBaseView : View {
    public static Action<bool> RedGiftViewStateChange;
    public bool RedGiftViewStateCallBackOn = true;
    [Inject]
    public strange.extensions.dispatcher.eventdispatcher.api.IEventDispatcher eventDispatcher { get; set; }

    public void Show() {
      gameObject.SetActive(true);
      eventDispatcher.Dispatch(RedGiftEvents.ViewShow, this);
      OnOpen();
    }

    protected virtual void OnOpen()
    {
      if (RedGiftViewStateCallBackOn)
      {
        RedGiftViewStateChange?.Invoke(true);
      }
    }
    public void Hide() {
      gameObject.SetActive(false);
      eventDispatcher.Dispatch(RedGiftEvents.ViewClosing, this);
      OnClose();
    }

    protected virtual void OnClose()
    {
      if (RedGiftViewStateCallBackOn)
      {
        RedGiftViewStateChange?.Invoke(false);
      }
    }
  }
}
#endif
