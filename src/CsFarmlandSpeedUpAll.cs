/// <summary>
/// Carries one farmlandDefId, while ScFarmlandSpeedUpAll holds a whole list of farmlands.
/// </summary>
public class CsFarmlandSpeedUpAll {
     public int farmlandDefId { get; set; }

}
