using System.Collections.Generic;

/// <summary>
/// Serialized whole to PlayerPrefs through LitJson, so property names are the stored keys.
/// </summary>
public class Player
{
    /// <summary>
    /// 添加音乐支持！
    /// </summary>
    public bool musicState { get; set; } = true;

    public int id { get; set; }
    /// <summary>
    /// 头像Url
    /// </summary>
    public string imageUrl { get; set; }
    /// <summary>
    /// 角色昵称
    /// </summary>
    public string nickname { get; set; }
    /// <summary>
    /// 金币数量
    /// </summary>
    public int coin { get; set; }
    /// <summary>
    /// 加速器  ----代表---> 增加表中的带属性 
    /// </summary>
    public int energy { get; set; }

    /// <summary>
    /// 加速器
    /// </summary>
    public int singleEnergyRemain { get; set; }
    /// <summary>
    /// 加速器
    /// </summary>
    public int globalEnergyRemain { get; set; }


    /// <summary>
    /// 玩家的仓库
    /// </summary>
    public Dictionary<Farmland, int> wareItem = new Dictionary<Farmland, int>();
}
