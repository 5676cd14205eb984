/// <summary>
/// Builds resource paths for the farm panels at compile time by joining a root folder, a panel
/// folder and a prefab name. For example, PanelPath is "TinyFarm/Panel/" and HallPanel becomes
/// "TinyFarm/Panel/HallPanel".
/// </summary>
public class TinyFarmPathConst
{
    public const string MainPath = "TinyFarm";

    /// <summary>
    /// The trailing slash lets each panel constant append its name directly.
    /// </summary>
    public const string PanelPath = MainPath + "/Panel/";

    public const string LoginPanel = PanelPath + "LoginPanel";
    
    public const string HallPanel = PanelPath + "HallPanel";
    
    public const string CalenderPanel = PanelPath + "CalenderPanel";
    
    public const string ChestInfoPanel = PanelPath + "ChestInfoPanel";
    
    public const string DailyQuestPanel = PanelPath + "DailyQuestPanel";
    
    public const string FertilizerPanel = PanelPath + "FertilizerPanel";
    
    public const string GlobalSpeedUpInfoPanel = PanelPath + "GlobalSpeedUpInfoPanel";
    
    public const string GovernInfoPanel = PanelPath + "GovernInfoPanel";

    public const string GrowingSpeedUPInfoPanel = PanelPath + "GrowingSpeedUPInfoPanel";
    
    public const string OrderFormInfoPanel = PanelPath + "OrderFormInfoPanel";
    
    public const string PlantPlantInfoPanel = PanelPath + "PlantPlantInfoPanel";
    
    public const string TransportCarInfoPanel = PanelPath + "TransportCarInfoPanel";
    
    public const string WarehouseInfoPanel = PanelPath + "WarehouseInfoPanel";

    /// <summary>
    /// The string, not the constant name, decides the asset path: it reads TradeReocrdPanel.
    /// </summary>
    public const string TradeRecordPanel = PanelPath + "TradeReocrdPanel";
    
    public const string LotteryPanel = PanelPath + "LotteryPanel";
    
    public const string StealPanel = PanelPath + "StealPanel";
    
}
