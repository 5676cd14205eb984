/*
 * Shows either the win or the loss group of a battle result together with the amount won, and
 * hides itself from its close button.
 */
using UnityEngine;
using UnityEngine.UI;

namespace RedArena
{
    public class BattleResultView : ArenaBaseView
    {
        [SerializeField]
        private Button _closeButton;

        [SerializeField]
        private GameObject _lossGroup;

        [SerializeField]
        private GameObject _winGroup;

        [SerializeField]
        private Text _amountText;

        public void Init()
        {
            this._closeButton.onClick.AddListener(() => { this.Close(); });
            // State 2 is not 1, so the view starts in the loss layout with a zero amount.
            SetAmount(2, 0);
        }

        public void SetAmount(int state /* 0 Loss, 1 Win */, object amount)
        {
            bool isWin = state == 1;
            _winGroup.SetActive(isWin);
            _lossGroup.SetActive(!isWin);
            _amountText.text = string.Format("+{0:F}元", amount);
        }
    }
}
