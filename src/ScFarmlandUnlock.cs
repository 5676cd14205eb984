/// <summary>
/// Holds one PsFarmland in its farmland property and nothing else.
/// </summary>
public class ScFarmlandUnlock {
     public PsFarmland farmland { get; set; }

}
