/// <summary>
/// Holds the string names for plant server completion events: plant, unlock, single and global
/// speed-up, and harvest. Four of the five names end in an underscore; the global one does not.
/// </summary>
public class PlantServerEvent
{
    public const string PlantPlantRequestComplete = "PlantServerEvent_PlantPlantRequestComplete_";
    public const string UnlockPlantRequestComplete = "PlantServerEvent_UnlockPlantRequestComplete_";
    public const string SingelPlantGrowingSpeedUpComplete = "PlantServerEvent_SingelPlantGrowingSpeedUpComplete_";
    public const string GlobalPlantGrowingSpeedUp = "PlantServerEvent_GlobalPlantGrowingSpeedUp";
    public const string HarvestPlantRequestComplete = "PlantServerEvent_HarvestPlantRequestComplete_";
}
