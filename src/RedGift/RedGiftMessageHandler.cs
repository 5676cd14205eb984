/*
 * Registers a listener for each reply opcode when the context starts. RedGiftConfiguration runs
 * this command just before RedGiftCommand, so these listeners are in place before RedGiftManager's
 * tick sends anything. Most replies are passed on whole. The bag and open-reward replies are
 * reduced to their wallet, and a system error to its message. The exchange reply goes out as two
 * events. Only the sign-in reply also changes shared state, through AccessTokenHolder.
 */
using strange.extensions.command.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;

namespace RedGift
{
    /// <summary>
    /// Turns the server's replies to the red-gift messages into RedGiftEvents on the context
    /// dispatcher.
    /// </summary>
    public class RedGiftMessageHandler : EventCommand
    {
        [Inject]
        public IMessageDispatcher messageDispatcher { get; set; }

        public override void Execute()
        {
            // Retained, so the listeners stay for the life of the context.
            Retain();
            messageDispatcher.AddListener(FarmMessageType.account_signInSocial, account_signInSocial);
            messageDispatcher.AddListener(FarmMessageType.account_connectSocial, account_connectSocial);
            messageDispatcher.AddListener(FarmMessageType.account_getSocialConnections, account_getSocialConnections);
            messageDispatcher.AddListener(FarmMessageType.system_getGpvGameOptions, system_getGpvGameOptions);
            // Every system_error reply this dispatcher delivers becomes a Notice, which
            // RedGiftMediator shows as on-screen text.
            messageDispatcher.AddListener(FarmMessageType.system_error, system_error);
            messageDispatcher.AddListener(MessageCfg.redGift_getBag, redGift_getBag);
            messageDispatcher.AddListener(MessageCfg.redGift_getQuestState, redGift_getQuestState);
            messageDispatcher.AddListener(MessageCfg.redGift_openReward, redGift_openReward);
            messageDispatcher.AddListener(MessageCfg.redGift_exchange, redGift_exchange);
            messageDispatcher.AddListener(MessageCfg.redGift_getExchangeHistory, redGift_getExchangeHistory);
            Debug.Log("[RedGift] RedGiftMessageHandler Initialized.");
        }

        /// <summary>
        /// The token is kept for the requests that follow before SignInSuccess goes out.
        /// </summary>
        private void account_signInSocial(IEvent e)
        {
            var payload = (ScAccountSignInSocial) e.data;
            AccessTokenHolder.accessToken = payload.accessToken;
            dispatcher.Dispatch(RedGiftEvents.SignInSuccess, payload);
        }

        private void account_connectSocial(IEvent e)
        {
            dispatcher.Dispatch(RedGiftEvents.SocialConnectResult, e.data);
        }

        private void account_getSocialConnections(IEvent e)
        {
            dispatcher.Dispatch(RedGiftEvents.SocialUserConnections, e.data);
        }

        private void system_getGpvGameOptions(IEvent e)
        {
            dispatcher.Dispatch(RedGiftEvents.GpvGameOptions, e.data);
        }

        /// <summary>
        /// A refusal shows its message.
        /// </summary>
        private void system_error(IEvent e)
        {
            dispatcher.Dispatch(RedGiftEvents.Notice, ((ScSystemError) e.data).message);
        }

        private void redGift_getBag(IEvent e)
        {
            // Only the wallet is sent on, so every BagInfo listener gets the same PsRedGiftBag
            // shape whether it came from getBag, openReward or exchange.
            dispatcher.Dispatch(RedGiftEvents.BagInfo, ((ScRedGiftBag) e.data).wallet);
        }

        private void redGift_getQuestState(IEvent e)
        {
            // Passed on whole: RedGiftMediator.OnQuestState shows AcceptView only when the
            // redPacketToken is non-null and the manager allows it.
            dispatcher.Dispatch(RedGiftEvents.QuestState, e.data);
        }

        private void redGift_openReward(IEvent e)
        {
            dispatcher.Dispatch(RedGiftEvents.BagInfo, ((ScRedGiftOpenReward) e.data).wallet);
        }

        private void redGift_exchange(IEvent e)
        {
            var payload = (ScRedGiftExchange) e.data;
            // Keep this order. The balance views must take the new wallet before the
            // ExchangeGemResult listeners open the success view, and those listeners receive the
            // whole reply with its withdrawalOrder.
            dispatcher.Dispatch(RedGiftEvents.BagInfo, payload.wallet);
            dispatcher.Dispatch(RedGiftEvents.ExchangeGemResult, payload);
        }

        private void redGift_getExchangeHistory(IEvent e)
        {
            dispatcher.Dispatch(RedGiftEvents.ExchangeHistory, e.data);
        }
    }
}
