/// <summary>
/// One daily quest row: questState -1 is not done yet, 0 has its reward waiting and 1 has been
/// rewarded, as on the fertilizer quests.
/// </summary>
public class DailyQuestClass
{
    public string info { get; set; }//任务描述
    public int currentProgress { get; set; }
    public int requireProgress { get; set; }
    public int questState { get; set; }//任务状态
    public Reward reward { get; set; }

    public class Reward
    {
        public int count { get; set; }
    }
}
