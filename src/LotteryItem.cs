/// <summary>
/// 碎片信息
/// </summary>
public class LotteryItem
{
    /// <summary>
    /// 道具id
    /// </summary>
    public int id { get; set; }
    /// <summary>
    /// 道具Name
    /// </summary>
    public string name { get; set; }
    /// <summary>
    /// 当前拥有数量
    /// </summary>
    public int currentCount { get; set; }
    /// <summary>
    /// 合成需要数量
    /// </summary>
    public int requireCount { get; set; }
}
