/// <summary>
/// Wraps a single PsFarmland, the same shape as the plant and repair classes.
/// </summary>
public class ScFarmlandHarvest {
     public PsFarmland farmland { get; set; }

}
