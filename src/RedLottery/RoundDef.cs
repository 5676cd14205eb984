using Zalrevik.Data;

namespace RedLottery
{
    /// <summary>
    /// One lottery round, held every day between its begin and end times: a row of the
    /// lotteryRounds table in Config/metadata.
    /// </summary>
    public class RoundDef
    {
        /// <summary>
        /// Also the round's number in the day, shown on its row.
        /// </summary>
        [Id]
        public int id { get; set; }

        /// <summary>
        /// Time of day the round begins, "HH:mm".
        /// </summary>
        public string beginTimePart { get; set; }

        /// <summary>
        /// Time of day the round ends and is drawn, "HH:mm".
        /// </summary>
        public string endTimePart { get; set; }

        /// <summary>
        /// Cash each winner gets, in yuan.
        /// </summary>
        public int rewardAmount { get; set; }

        /// <summary>
        /// How many players win the round.
        /// </summary>
        public int rewardUserNumber { get; set; }

        /// <summary>
        /// Red packets to receive while the round runs before the player may join it.
        /// </summary>
        public int requiredProgress { get; set; }
    }
}
