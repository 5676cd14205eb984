/// <summary>
/// Registers the prefab of every panel key.
/// </summary>
public class ViewCfg
{
    /// <summary>
    /// Fills the registry with one prefab path per panel key, using for each key the
    /// TinyFarmPathConst member of the same name. ViewFactory.CreateView later loads that path
    /// through Resources, so this must run before any panel is created. A key missing here makes
    /// CreateView log an error and return null. A key registered twice keeps only its later path,
    /// because RegisterPrefab overwrites.
    /// </summary>
    public static void DoConfig(ViewRegistry registry)
    {
        // The order of these calls does not matter, since each one writes a separate dictionary
        // entry.
        registry.RegisterPrefab(PanelKeys.Hall, TinyFarmPathConst.HallPanel);
        registry.RegisterPrefab(PanelKeys.PlantPlantInfoPanel, TinyFarmPathConst.PlantPlantInfoPanel);
        registry.RegisterPrefab(PanelKeys.GrowingSpeedUPInfoPanel, TinyFarmPathConst.GrowingSpeedUPInfoPanel);
        registry.RegisterPrefab(PanelKeys.GovernInfoPanel, TinyFarmPathConst.GovernInfoPanel);
        registry.RegisterPrefab(PanelKeys.WarehouseInfoPanel, TinyFarmPathConst.WarehouseInfoPanel);
        registry.RegisterPrefab(PanelKeys.OrderFormInfoPanel, TinyFarmPathConst.OrderFormInfoPanel);
        registry.RegisterPrefab(PanelKeys.ChestInfoPanel, TinyFarmPathConst.ChestInfoPanel);
        registry.RegisterPrefab(PanelKeys.TransportCarInfoPanel, TinyFarmPathConst.TransportCarInfoPanel);
        registry.RegisterPrefab(PanelKeys.GlobalSpeedUpInfoPanel, TinyFarmPathConst.GlobalSpeedUpInfoPanel);
        registry.RegisterPrefab(PanelKeys.DailyQuestPanel, TinyFarmPathConst.DailyQuestPanel);
        registry.RegisterPrefab(PanelKeys.CalenderPanel, TinyFarmPathConst.CalenderPanel);
        registry.RegisterPrefab(PanelKeys.FertilizerPanel, TinyFarmPathConst.FertilizerPanel);
        registry.RegisterPrefab(PanelKeys.TradeRecordPanel, TinyFarmPathConst.TradeRecordPanel);
        registry.RegisterPrefab(PanelKeys.LotteryPanel, TinyFarmPathConst.LotteryPanel);
        registry.RegisterPrefab(PanelKeys.StealPanel, TinyFarmPathConst.StealPanel);
    }
}
