#if (UNITY_ANDROID) 
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.EventSystems;

namespace RedGift {
  public class GemOptionView : MonoBehaviour, ISelectHandler, IDeselectHandler {
    public Toggle Toggle;
    public Text Text;
    public GameObject SelectedIcon;
    public GameObject NewbieIcon;
    public bool selected { get; set; }
    public double amount { get; set; }
    private void Awake() {
      Toggle.onValueChanged.AddListener(onToggleValueChanged);
      SetNewbie(false);
      SetSelected(false);
    }

    void onToggleValueChanged(bool value) {
      SetSelected(value);
    }

    public void SetNewbie(bool value) {
      NewbieIcon.SetActive(value);
    }
    public void SetSelected(bool value) {
      selected = value;
      SelectedIcon.SetActive(value);
    }

    public void OnSelect(BaseEventData eventData) {
    }

    public void OnDeselect(BaseEventData eventData) {
    }

    public void SetAmount(double value) {
      amount = value;
      Text.text = string.Format("{0:N}元", value);
    }
  }
}
#endif
