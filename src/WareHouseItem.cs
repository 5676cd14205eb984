/// <summary>
/// Warehouse entry with id, count and sprite path; its name comes from propDef and is null when
/// propDef is unset.
/// </summary>
public class WareHouseItem
{
    public int id { get; set; }
    public string name => propDef?.name;
    public string spritePath { get; set; }
    public int count { get; set; }

    public PropDef propDef {get; set;}

}
