/// <summary>
/// Holds a single farmlandDefId, the same shape as CsFarmlandHarvest and CsFarmlandUnlock.
/// </summary>
public class CsFarmlandRepair {
     public int farmlandDefId { get; set; }

}
