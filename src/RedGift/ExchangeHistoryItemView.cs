#if UNITY_ANDROID
using strange.extensions.mediation.impl;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;

namespace RedGift {
    public class ExchangeHistoryItemView : MonoBehaviour {
        public Text OrderNumText, CreateDateText, AmountText;

        public void Clear() {
            OrderNumText.text = "";
            CreateDateText.text = "";
            AmountText.text = "";
        }

        public void SetOrderNumber(string value) {
            this.OrderNumText.text = "订单号:" + value;
        }

        public void SetCreateDate(string value) {
            this.CreateDateText.text = "日期:" + value;
        }

        public void SetAmount(object value) {
            this.AmountText.text = string.Format("金额:{0:N}", value);
        }
    }
}
#endif
