#if UNITY_ANDROID
using strange.extensions.mediation.impl;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;
using Zalrevik;

namespace RedGift {
  public class ExchangeHistoryView : RedGiftBaseView {
    public GameObject ItemPrefab;
    public Button CloseButton;
    public GameObject ItemGroup;
    public Text EmptyHistoryText;
    [Inject(strange.extensions.context.api.ContextKeys.CONTEXT_DISPATCHER)]
    public strange.extensions.dispatcher.eventdispatcher.api.IEventDispatcher contextDispatcher { get; set; }
    public void Init() {
      CloseButton.onClick.AddListener(OnCloseButtonClick);
      SetOrders(new PsRedGiftGemOrder[] { });
    }

    private void OnCloseButtonClick() {
      Hide();
    }

    public void SetOrders(PsRedGiftGemOrder[] orders) {
      GuiUtils.DestroyChildren(ItemGroup);
      if (orders == null || orders.Length == 0) {
        EmptyHistoryText.gameObject.SetActive(true);
        ItemGroup.SetActive(false);
        EmptyHistoryText.gameObject.SetActive(true);
      } else {
        EmptyHistoryText.gameObject.SetActive(false);
        ItemGroup.SetActive(true);
        for (var i = 0; i < orders.Length; i++) {
          var order = orders[i];
          var obj = Instantiate(ItemPrefab, ItemGroup.transform);
          var cmp = obj.GetComponent<ExchangeHistoryItemView>();
          cmp.Clear();
          cmp.SetOrderNumber(order.id);
          cmp.SetAmount(order.amount);
          cmp.SetCreateDate(order.createdAt);
        }
      }
    }
  }
}
#endif
