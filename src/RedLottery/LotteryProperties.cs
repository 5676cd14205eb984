namespace RedLottery
{
    /// <summary>
    /// Settings of the lottery screens.
    /// </summary>
    public class LotteryProperties
    {
        /// <summary>
        /// Seconds after the welcome page opens before its close button shows.
        /// </summary>
        public static float GiveUpButtonShowDelayTime = 3f;
    }
}
