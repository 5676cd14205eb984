using System;
using Zalrevik.Data;

namespace RedLottery
{
    /// <summary>
    /// The player's part in one round on one day: the red packets received while it runs and
    /// whether the player joined its draw. Its state follows the clock.
    /// </summary>
    public class UserQuest
    {
        [Id]
        public string id { get; set; }

        public RoundDef roundDef { get; set; }

        /// <summary>
        /// 1 once the player has joined the round's draw, else 0.
        /// </summary>
        public int joinState { get; set; }

        /// <summary>
        /// Red packets received while the round ran.
        /// </summary>
        public int progress { get; set; }

        /// <summary>
        /// The day, at midnight.
        /// </summary>
        public DateTime questDate { get; set; }

        public DateTime questBeginTime { get; set; }

        public DateTime questEndTime { get; set; }

        /// <summary>
        /// One id per round and day, for example "20200101-3".
        /// </summary>
        public static string GenerateId(DateTime questDate, int roundId)
        {
            return string.Format("{0:yyyyMMdd}-{1}", questDate, roundId);
        }

        public QuestState questState
        {
            get
            {
                DateTime now = DateTime.Now;
                if (now < questBeginTime)
                {
                    return QuestState.Pending;
                }

                return now < questEndTime ? QuestState.Running : QuestState.Finished;
            }
        }

        public bool IsJoined
        {
            get { return joinState == 1; }
        }

        public bool IsProgressFinished
        {
            get { return progress >= roundDef.requiredProgress; }
        }

        public int progressRemaining
        {
            get { return Math.Max(0, roundDef.requiredProgress - progress); }
        }

        public int questRewardAmount
        {
            get { return roundDef.rewardAmount; }
        }

        public int questRewardUserNumber
        {
            get { return roundDef.rewardUserNumber; }
        }

        public int questRoundNumber
        {
            get { return roundDef.id; }
        }
    }
}
