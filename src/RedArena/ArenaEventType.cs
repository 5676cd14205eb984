namespace RedArena
{
    /// <summary>
    /// Event keys of the arena on the context dispatcher.
    /// </summary>
    public enum ArenaEventType
    {
        /// <summary>
        /// Hides the defence notice, e.g. while the red-gift accept dialog is open.
        /// </summary>
        SetDenfenseViewHide,

        /// <summary>
        /// Dispatched once the context's bindings are done; starts the reply handler.
        /// </summary>
        CommandSetup,

        /// <summary>
        /// A notice for the host to show; the example context logs it.
        /// </summary>
        SpiNotice,

        HomeOpenReq,
        DefenseRecordOpenReq,
        HistoryOpenReq,
        OpenGuessingGame,

        ArenaInfoReq,

        /// <summary>
        /// Data: ArenaInfo.
        /// </summary>
        ArenaInfo,

        /// <summary>
        /// Data: {recordType, id} (see TargetListItemView).
        /// </summary>
        AttackReq,

        /// <summary>
        /// Data: the attack's record, an ArenaMemberInfo.
        /// </summary>
        AttackResult,

        /// <summary>
        /// Data: the defense record, an ArenaMemberInfo.
        /// </summary>
        DefenseRecordNotice,

        GuessingGameEnd,

        /// <summary>
        /// Data: the defense notice's scale, a boxed int.
        /// </summary>
        SetArenaScale,

        SetRevangeActive,
    }
}
