/// <summary>
/// Plain warehouse item record whose id, name, sprite path and count are all set directly.
/// </summary>
public class WareHouseItemClass
{
    public int id { get; set; }
    public string name { get; set; }
    public string spritePath { get; set; }

    public int count { get; set; }
}
