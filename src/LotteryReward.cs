/// <summary>
/// 奖励
/// </summary>
public class LotteryReward
{
    /// <summary>
    /// 道具Id
    /// </summary>
    public int id { get; set; }
    /// <summary>
    /// 道具name
    /// </summary>
    public string name { get; set; }
    /// <summary>
    /// 数量
    /// </summary>
    public int count { get; set; }
}
