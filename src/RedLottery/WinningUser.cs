namespace RedLottery
{
    /// <summary>
    /// A winner of a drawn round, as the tickers show it.
    /// </summary>
    public class WinningUser
    {
        public int userId { get; set; }

        /// <summary>
        /// Cash won, in yuan.
        /// </summary>
        public int questRewardAmount { get; set; }
    }
}
