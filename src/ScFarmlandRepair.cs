/// <summary>
/// Holds one PsFarmland, while CsFarmlandRepair carries only the farmland id.
/// </summary>
public class ScFarmlandRepair {
     public PsFarmland farmland { get; set; }

}
