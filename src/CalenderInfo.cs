/*
 * Holds the check-in calendar data: days checked in, global speed-up uses against a requirement,
 * and a list of rewards unlocked by day thresholds.
 */
using System.Collections.Generic;

public class CalenderInfo
{
    public int checkInDayCount { get; set; }
    public int globalSpeedUpUseCount { get; set; }
    public int globalSpeedUpRequirment { get; set; }
    public List<SingleReward> allReward { get; set; }

    public class SingleReward
    {
        public int requireDays { get; set; }
        public float rewardCount { get; set; }
        /// <summary>
        /// Each reward starts as weimanzu unless code sets it otherwise.
        /// </summary>
        public RewardState rewardState = RewardState.weimanzu;

        public enum RewardState
        {
            dailingqu, weimanzu, yilingqu
        }
    }
}
