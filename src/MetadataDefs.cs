/*
 * Typed definitions; PropDef objects are filled from the raw JSON props by GameDefManager.
 */
using LitJson;

public class MissionDef : BasedDef
{
    public int levelId { get; set; }

    public int typesNum { get; set; }

    public float horizontal { get; set; }

    public float vertical { get; set; }
}

public class PropDef : BasedDef
{
    public int type { get; set; }
    public string name { get; set; }
}
