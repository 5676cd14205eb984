/// <summary>
/// Holds a single PsFarmland, whereas ScFarmlandSpeedUpAll holds a list.
/// </summary>
public class ScFarmlandSpeedUp {
     public PsFarmland farmland { get; set; }

}
