using System;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace RedGift
{
    /// <summary>
    /// Drives RedGiftView: shows the wallet, opens the dialogs on the module's requests and fills
    /// them from the replies, and shows the notices. As the class that shows AcceptView it is
    /// RedGiftManager's listener.
    /// </summary>
    public class RedGiftMediator : EventMediator, RedGiftListenerLike
    {
        [Inject]
        public RedGiftView redGiftView { get; set; }

        [Inject]
        public RedGiftManager redGiftManager { get; set; }

        [Inject]
        public RedGiftProperties redGiftProperties { get; set; }

        [Inject]
        public RedGiftWechatManager wechatManager { get; set; }

        /// <summary>
        /// The linked WeChat account (provider 7), once the server has listed it.
        /// </summary>
        private PsSocialUserConnection _wechatConnection;

        public override void OnRegister()
        {
            redGiftView.exchangeIcon.Init();
            redGiftView.acceptView.Init();
            redGiftView.exchangeGemView.Init();
            redGiftView.exchangeHistoryView.Init();
            redGiftView.exchangeInputView.Init();
            redGiftView.exchangeSuccView.Init();

            redGiftManager.redGiftListener = this;

            dispatcher.AddListener(RedGiftEvents.BagInfo, OnBagInfo);
            dispatcher.AddListener(RedGiftEvents.QuestState, OnQuestState);
            dispatcher.AddListener(RedGiftEvents.ExchangeGemOpenReq, OnExchangeGemOpenReq);
            dispatcher.AddListener(RedGiftEvents.ExchangeInputOpenReq, OnExchangeInputOpenReq);
            dispatcher.AddListener(RedGiftEvents.ExchangeGemResult, OnExchangeGemResult);
            dispatcher.AddListener(RedGiftEvents.ExchangeOpenHistoryReq, OnExchangeOpenHistoryReq);
            dispatcher.AddListener(RedGiftEvents.ExchangeHistory, OnExchangeHistory);
            dispatcher.AddListener(RedGiftEvents.SocialUserConnectionInfo, OnSocialUserConnectionInfo);
            dispatcher.AddListener(RedGiftEvents.Notice, OnNotice);
        }

        public bool PreShowAccept(ScRedGiftQuestState state)
        {
            // Not over another red-gift dialog.
            return !redGiftView.ReturnAnyViewGameObjectActive();
        }

        public void OnAcceptQuest(Action afterAccept)
        {
            // The player has just accepted in AcceptView, so the packet opens at once.
            afterAccept();
        }

        private void OnBagInfo(IEvent payload)
        {
            var bag = (PsRedGiftBag) payload.data;
            redGiftView.exchangeIcon.SetBalance(bag.balance);
            redGiftView.exchangeGemView.SetBalance(bag.balance);
            if (bag.withdrawalOpts != null)
            {
                redGiftView.exchangeGemView.SetGemOptions(bag.withdrawalOpts.ToArray());
            }
        }

        private void OnQuestState(IEvent payload)
        {
            var state = (ScRedGiftQuestState) payload.data;
            if (state.redPacketToken != null && redGiftManager.PreShowAccept(state))
            {
                redGiftView.acceptView.Show();
            }
        }

        /// <summary>
        /// Opens the cash-out page with a fresh wallet. A cash-out by amount alone goes to the
        /// linked WeChat account, so WeChat is asked to link one while there is none.
        /// </summary>
        private void OnExchangeGemOpenReq()
        {
            redGiftView.exchangeGemView.Show();
            dispatcher.Dispatch(RedGiftEvents.BagInfoReq);
            if (redGiftProperties.hbType == (int) HbType.amount && _wechatConnection == null)
            {
                wechatManager.Authorize();
            }
        }

        private void OnExchangeInputOpenReq(IEvent payload)
        {
            redGiftView.exchangeInputView.SetAmount((double) payload.data);
            redGiftView.exchangeInputView.Show();
        }

        /// <summary>
        /// The order's Alipay account, or else the linked WeChat account, is shown as the payee.
        /// </summary>
        private void OnExchangeGemResult(IEvent payload)
        {
            var order = ((ScRedGiftExchange) payload.data).withdrawalOrder;
            var account = order.alipayAccount;
            if (string.IsNullOrEmpty(account) && _wechatConnection != null)
            {
                account = _wechatConnection.displayName;
            }

            if (redGiftView.exchangeInputView.gameObject.activeSelf)
            {
                redGiftView.exchangeInputView.Hide();
            }

            redGiftView.exchangeSuccView.SetOrderNum(order.id);
            redGiftView.exchangeSuccView.SetAccount(account);
            redGiftView.exchangeSuccView.Show();
        }

        private void OnExchangeOpenHistoryReq()
        {
            redGiftView.exchangeHistoryView.Show();
            dispatcher.Dispatch(RedGiftEvents.ExchangeHistoryReq);
        }

        private void OnExchangeHistory(IEvent payload)
        {
            var history = (ScRedGiftExchangeHistory) payload.data;
            redGiftView.exchangeHistoryView.SetOrders(history.orders == null ? null : history.orders.ToArray());
        }

        private void OnSocialUserConnectionInfo(IEvent payload)
        {
            _wechatConnection = (PsSocialUserConnection) payload.data;
        }

        private void OnNotice(IEvent payload)
        {
            FarmLandNotice.ShowNotice((string) payload.data, Vector3.zero);
        }
    }
}
