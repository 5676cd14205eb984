namespace RedGift
{
    /// <summary>
    /// Event keys of the red-gift module on the context dispatcher: requests from the views and
    /// the host (…Req), and what the message handlers and RedGiftManager announce.
    /// </summary>
    public enum RedGiftEvents
    {
        // Sign-in and keep-alive
        SignInSuccess,

        // Wallet
        BagInfoReq,
        BagInfo,

        // Red packets
        CheckQuestStateReq,
        CheckQuestAndShowReq,
        QuestState,
        ShowQuestState,
        ShowFlyGift,
        HideFlyGift,
        AcceptReq,
        GiveUpReq,
        OnCloseRewardedView,
        CheckLotteryShowEvent,
        WaitToTake_RedGiftDG,
        WaitToTake_ChangeBoxIconClickCallBack,
        WaitToTake_StartLock,

        // Cash-out
        ExchangeGemOpenReq,
        ExchangeRuleLinkOpenReq,
        ExchangeGemOnlyAmountReq,
        ExchangeInputOpenReq,
        ExchangeGemReq,
        /// <summary>
        /// The cash-out reply (ScRedGiftExchange), after its wallet has gone out as BagInfo.
        /// </summary>
        ExchangeGemResult,
        ExchangeOpenHistoryReq,
        ExchangeHistoryReq,
        ExchangeHistory,
        NativeAdShowReq,
        NativeAdHideReq,

        // Social connections
        SocialConnectReq,
        SocialConnectResult,
        SocialUserConnections,
        SocialUserConnectionInfo,

        // Remote options
        GpvGameOptions,
        GpvGameOptionsProperties,

        // Views
        ViewShow,
        ViewClosing,
        /// <summary>
        /// A text to show the player (string).
        /// </summary>
        Notice,
    }
}
