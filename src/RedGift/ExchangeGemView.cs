#if (UNITY_IOS || UNITY_ANDROID)
using UnityEngine.UI;
using UnityEngine;
using Zalrevik;
using UnityEngine.EventSystems;

namespace RedGift {
  public class ExchangeGemView : RedGiftBaseView {
    public Button HistoryButton;
    public Button SubmitButton;
    public Button CloseButton;
    public Text BalanceText;
    public GameObject OptionGroup;
    public GameObject OptionPrefab;
    public ToggleGroup ToggleGroup;
    public GameObject NativeAd;
    public Toggle RuleToggle;
    public Button RuleLinkButton;
    [Inject]
    public RedGiftProperties redGiftProperties { get; set; }

    [Inject(strange.extensions.context.api.ContextKeys.CONTEXT_DISPATCHER)]
    public strange.extensions.dispatcher.eventdispatcher.api.IEventDispatcher contextDispatcher { get; set; }
    public void Init() {
      SubmitButton.onClick.AddListener(OnSubmitButtonClick);
      HistoryButton.onClick.AddListener(OnHistoryButtonClick);
      CloseButton.onClick.AddListener(OnCloseButtonClick);
      RuleLinkButton.onClick.AddListener(OnRuleLinkButtonClick);
      SetBalance(0);
      SetGemOptions(new PsRedGiftGoodsOpt[] { });
    }

    private void OnRuleLinkButtonClick() {
      contextDispatcher.Dispatch(RedGiftEvents.ExchangeRuleLinkOpenReq);
    }

    protected override void OnOpen() {
      base.OnOpen();
      ShowNativeAd();
    }

    public void ShowNativeAd() {
      var canvasUI = GameObject.FindGameObjectWithTag("CanvasUI");
      var canvas = canvasUI.GetComponent<Canvas>();
      var rect = GuiUtils.GetRectInCanvas(NativeAd.GetComponent<RectTransform>(), canvas, Camera.main, GuiUtils.SpaceType.AndroidScreen);
      contextDispatcher.Dispatch(RedGiftEvents.NativeAdShowReq, rect);
    }

    public void HideNativeAd() {
      contextDispatcher.Dispatch(RedGiftEvents.NativeAdHideReq);
    }

    protected override void OnClose() {
      base.OnClose();
      HideNativeAd();
      contextDispatcher.Dispatch(RedGiftEvents.CheckLotteryShowEvent);
    }

    private void OnHistoryButtonClick() {
      contextDispatcher.Dispatch(RedGiftEvents.ExchangeOpenHistoryReq);
    }

    private void OnSubmitButtonClick() {
      double amount = -1;
      for (var i = 0; i < OptionGroup.transform.childCount; i++) {
        var child = OptionGroup.transform.GetChild(i).gameObject;
        var option = child.GetComponent<GemOptionView>();
        if (option.selected) {
          amount = option.amount;
          break;
        }
      }
      if(!RuleToggle.isOn) {
        return;
      }
      if (redGiftProperties.hbType == (int)HbType.amount) {
        contextDispatcher.Dispatch(RedGiftEvents.ExchangeGemOnlyAmountReq, amount);
      } else {
        contextDispatcher.Dispatch(RedGiftEvents.ExchangeInputOpenReq, amount);
      }
     
    }

    private void LogNativeAdPosition() {
      Camera cam = Camera.main;
      var t = (RectTransform)NativeAd.transform;
      var screenPos = cam.WorldToScreenPoint(t.position);
      Vector2 canvasPos = Vector2.zero;
      var canvasUI = GameObject.FindGameObjectWithTag("CanvasUI");
      var canvas = canvasUI.GetComponent<Canvas>();
      RectTransformUtility.ScreenPointToLocalPointInRectangle(canvas.GetComponent<RectTransform>(), screenPos, cam, out canvasPos);

      Vector2 mousePos = RectTransformUtility.WorldToScreenPoint(cam, Input.mousePosition);
      var screenSize = new Vector2(Screen.width, Screen.height);

      float scaleFactor = canvas.scaleFactor;
      var canvasRect = canvas.GetComponent<RectTransform>();
      var size = t.sizeDelta;

      var leftBottomPos = canvasPos - size / 2;
      var rightTopPos = canvasPos + size / 2;
      leftBottomPos *= scaleFactor;
      rightTopPos *= scaleFactor;
      leftBottomPos += screenSize / 2;
      rightTopPos += screenSize / 2;

      var canvasPos2 = canvasPos * scaleFactor;
      UnityEngine.Debug.Log($"screenSize: {screenSize}, screenPos : {screenPos}, canvasSize : {canvasRect.sizeDelta}, " +
        $"canvasPos : {canvasPos}, canvasPos2 : {canvasPos2}");
      UnityEngine.Debug.Log($"leftBottomPos: {leftBottomPos}, rightTopPos : {rightTopPos}");
      UnityEngine.Debug.Log($"leftBottomPos: {leftBottomPos * scaleFactor}, rightTopPos : {rightTopPos * scaleFactor}");

      UnityEngine.Debug.Log($"mousePosition: {Input.mousePosition}");
      UnityEngine.Debug.Log($"mouseScreenPoint: {mousePos}");
    }

    private Rect GetScreenRectInCanvas(RectTransform transform, Canvas canvas) {
      var canvasSize = canvas.GetComponent<RectTransform>().sizeDelta;
      float scaleFactor = canvas.scaleFactor;
      Vector2 realSize = Vector2.zero;

      var leftBottomPos = canvasSize * transform.anchorMin;
      var rightTopPos = canvasSize * transform.anchorMax;

      var leftBottomPos2 = leftBottomPos + transform.offsetMin;
      var rightTopPos2 = rightTopPos + transform.offsetMax;

      leftBottomPos2 *= scaleFactor;
      rightTopPos2 *= scaleFactor;

      return new Rect(leftBottomPos2, rightTopPos2 - leftBottomPos2);
    }

    private void OnCloseButtonClick() {
      Hide();
    }

    public void SetBalance(double balance) {
      BalanceText.text = string.Format("{0:N}", balance);
    }

    public void SetGemOptions(PsRedGiftGoodsOpt[] options) {
      GuiUtils.DestroyChildren(OptionGroup);
      for (var i = 0; i < options.Length; i++) {
        var option = options[i];
        var obj = Instantiate(OptionPrefab, OptionGroup.transform);
        var optionCmp = obj.GetComponent<GemOptionView>();
        optionCmp.SetNewbie((option.type == 1));
        optionCmp.SetAmount(option.amount);

        var toggle = obj.GetComponent<Toggle>();
        toggle.group = ToggleGroup;
      }
    }
  }
}
#endif
