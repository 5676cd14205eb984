/// <summary>
/// Keys of the panels that PopupMediator opens; ViewCfg gives each one its prefab path from
/// TinyFarmPathConst.
/// </summary>
public enum PanelKeys
{
    Hall,
    PlantPlantInfoPanel,
    GrowingSpeedUPInfoPanel,
    GovernInfoPanel,
    WarehouseInfoPanel,
    OrderFormInfoPanel,
    ChestInfoPanel,
    TransportCarInfoPanel,
    GlobalSpeedUpInfoPanel,
    DailyQuestPanel,
    CalenderPanel,
    FertilizerPanel,
    TradeRecordPanel,
    LotteryPanel,
    StealPanel,
}
