using strange.extensions.mediation.impl;
using UnityEngine;

namespace RedGift
{
    /// <summary>
    /// Holds the red-gift sub-views for RedGiftMediator: the balance icon and the dialogs.
    /// </summary>
    public class RedGiftView : View
    {
        [SerializeField]
        private ExchangeIcon _exchangeIcon;

        [SerializeField]
        private AcceptView _acceptView;

        [SerializeField]
        private ExchangeGemView _exchangeGemView;

        [SerializeField]
        private ExchangeHistoryView _exchangeHistoryView;

        [SerializeField]
        private ExchangeInputView _exchangeInputView;

        [SerializeField]
        private ExchangeSuccView _exchangeSuccView;

        public ExchangeIcon exchangeIcon
        {
            get { return _exchangeIcon; }
        }

        public AcceptView acceptView
        {
            get { return _acceptView; }
        }

        public ExchangeGemView exchangeGemView
        {
            get { return _exchangeGemView; }
        }

        public ExchangeHistoryView exchangeHistoryView
        {
            get { return _exchangeHistoryView; }
        }

        public ExchangeInputView exchangeInputView
        {
            get { return _exchangeInputView; }
        }

        public ExchangeSuccView exchangeSuccView
        {
            get { return _exchangeSuccView; }
        }

        /// <summary>
        /// Registers at Start instead: the sub-views below wake (and are injected) after this
        /// object, and the mediator Inits them when it registers.
        /// </summary>
        protected override void Awake()
        {
        }

        /// <summary>
        /// 是否有 任意弹窗 处于激活状态 (the icon does not count)
        /// </summary>
        public bool ReturnAnyViewGameObjectActive()
        {
            return acceptView.gameObject.activeInHierarchy
                   || exchangeGemView.gameObject.activeInHierarchy
                   || exchangeHistoryView.gameObject.activeInHierarchy
                   || exchangeInputView.gameObject.activeInHierarchy
                   || exchangeSuccView.gameObject.activeInHierarchy;
        }
    }
}
