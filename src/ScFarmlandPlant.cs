/// <summary>
/// Holds one PsFarmland in farmland, just like ScFarmlandHarvest does.
/// </summary>
public class ScFarmlandPlant {
     public PsFarmland farmland { get; set; }

}
