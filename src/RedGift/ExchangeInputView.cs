#if UNITY_ANDROID
using strange.extensions.mediation.impl;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;

namespace RedGift {
  public class ExchangeInputView : RedGiftBaseView {
    public Button CloseButton, SubmitButton;
    double _amount;
    public Text AmountText, AccountText, RealNameText, PhoneText;

    [Inject(strange.extensions.context.api.ContextKeys.CONTEXT_DISPATCHER)]
    public strange.extensions.dispatcher.eventdispatcher.api.IEventDispatcher contextDispatcher { get; set; }
    public void Init() {
      CloseButton.onClick.AddListener(OnCloseButtonClick);
      SubmitButton.onClick.AddListener(OnSubmitButtonClick);
    }

    private void OnSubmitButtonClick() {
      var inputVO = new CsRedGiftExchange();
      inputVO.amount = _amount;
      inputVO.alipayAccount = AccountText.text;
      inputVO.realName = RealNameText.text;
      inputVO.mobilePhone = PhoneText.text;
      Debug.Log(string.Format("ExchangeInputView Submit: {0}", inputVO));
      if (string.IsNullOrWhiteSpace(inputVO.alipayAccount)) {
        contextDispatcher.Dispatch(RedGiftEvents.Notice, R.strings.exchange_account_error);
        return;
      }
      if (string.IsNullOrWhiteSpace(inputVO.realName)) {
        contextDispatcher.Dispatch(RedGiftEvents.Notice, R.strings.exchange_real_name_error);
        return;
      }
      if (string.IsNullOrWhiteSpace(inputVO.mobilePhone) || inputVO.mobilePhone.Length < 11) {
        contextDispatcher.Dispatch(RedGiftEvents.Notice, R.strings.exchange_phone_error);
        return;
      }
      contextDispatcher.Dispatch(RedGiftEvents.ExchangeGemReq, inputVO);
    }

    private void OnCloseButtonClick() {
      Hide();
    }

    public void SetAmount(double amount) {
      _amount = amount;
      AmountText.text = string.Format("提现金额：{0:N}元", amount);
    }
  }
}
#endif
