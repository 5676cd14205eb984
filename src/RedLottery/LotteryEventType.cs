namespace RedLottery
{
    /// <summary>
    /// Event keys of the lottery on the context dispatcher: the setup command, requests from the
    /// views and the host (…Req), the answers to them, and the SPI events the host provides
    /// (Spi…: the player's id and each red packet the player receives).
    /// </summary>
    public enum LotteryEventType
    {
        CommandSetup,

        // Screens
        WelcomeOpenReq,
        HomeOpenReq,
        HistoryOpenReq,
        RuleOpenReq,

        // Today's user quests
        UserQuestListReq,
        UserQuestList,
        UserQuestChanged,
        UserQuestJoinReq,

        // History
        UserQuestResultListReq,
        UserQuestResultList,
        WinningUserListReq,
        WinningUserList,

        // Provided by the host
        SpiUserIdRequest,
        SpiUserId,
        SpiRedGiftRewardReceived,
    }
}
