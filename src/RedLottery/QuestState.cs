namespace RedLottery
{
    /// <summary>
    /// Where the clock stands against a user quest's begin and end times. Rows index their sprites
    /// and colours by this value, so the order is fixed.
    /// </summary>
    public enum QuestState
    {
        Pending,
        Running,
        Finished,
    }
}
