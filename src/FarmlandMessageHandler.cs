/*
 * Applies server farmland replies to FarmlandManager. Execute retains the command and registers
 * one listener per reply type on the message dispatcher. Each listener casts the event data to its
 * reply class and passes either the whole plot list or the single changed plot to the manager.
 * Replies that carry a list (get list, global speed-up) use UpdateListFromMessage; plant, unlock,
 * speed-up, harvest and govern use UpdateItemFromMessage.
 */
using strange.extensions.command.api;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.dispatcher.eventdispatcher.impl;
using strange.extensions.injector.api;
using strange.extensions.mediation;
using strange.extensions.mediation.impl;
using UnityEngine;

public class FarmlandMessageHandler : EventCommand
{
    #region 注入接口/外部参数
    /// <summary>
    /// 集中消息分配类
    /// </summary>
    [Inject]
    public IMessageDispatcher messageDispatcher { get; set; }
    [Inject(ContextKeys.CONTEXT_DISPATCHER)]
    public IEventDispatcher contextDispathcer { get; set; }

    /// <summary>
    /// 农场数据管理类，当前种植所有作物的列表
    /// </summary>
    [Inject]
    public FarmlandManager farmlandManager { get; set; }

    #endregion

    /// <summary>
    /// Retain keeps the command alive after Execute returns, so these listeners stay registered
    /// until it is released.
    /// </summary>
    public override void Execute()
    {
        Debug.Log("[farmLand] FarmlandMessageHandler start.");
        // 升级！ Retain
        Retain();
        // 添加返回消息监听类
        messageDispatcher.AddListener(FarmMessageType.farmland_getFarmlandList, farmland_getFarmlandList);
        messageDispatcher.AddListener(FarmMessageType.farmland_plant, farmland_plant);
        messageDispatcher.AddListener(FarmMessageType.farmland_unlock, farmland_unlock);
        messageDispatcher.AddListener(FarmMessageType.farmland_speedUp, farmland_speedUp);
        messageDispatcher.AddListener(FarmMessageType.farmland_harvest, farmland_harvest);
        messageDispatcher.AddListener(FarmMessageType.farmland_govern, farmland_govern);
        // The global speed-up reply arrives under a hall_ key but carries farmland data, so it is
        // handled here and not in HallMessageHandler.
        messageDispatcher.AddListener(FarmMessageType.hall_globalSpeedUp, hall_globalSpeedUp);


        Debug.Log("[farmLand] FarmlandMessageHandler Initialized.");
    }

    private void farmland_getFarmlandList(IEvent data)
    {
        // The cast assumes the dispatcher pairs each message type with its reply class; a
        // different payload throws InvalidCastException.
        ScFarmlandGetList farmlandList = (ScFarmlandGetList)data.data;
        farmlandManager.UpdateListFromMessage(farmlandList.farmlandList);
    }

    private void farmland_plant(IEvent data)
    {
        ScFarmlandPlant farmlandPlant = (ScFarmlandPlant)data.data;
        farmlandManager.UpdateItemFromMessage(farmlandPlant.farmland);
    }    

    private void farmland_unlock(IEvent data)
    {
        ScFarmlandUnlock farmlandUnlock = (ScFarmlandUnlock)data.data;
        farmlandManager.UpdateItemFromMessage(farmlandUnlock.farmland);
    }

    private void farmland_speedUp(IEvent data)
    {
        ScFarmlandSpeedUp farmlandSpeedUp = (ScFarmlandSpeedUp)data.data;
        farmlandManager.UpdateItemFromMessage(farmlandSpeedUp.farmland);
    }

    private void farmland_harvest(IEvent data)
    {
        ScFarmlandHarvest farmlandHarvest = (ScFarmlandHarvest)data.data;
        farmlandManager.UpdateItemFromMessage(farmlandHarvest.farmland);
    }   

    private void farmland_govern(IEvent data)
    {
        ScFarmlandRepair farmlandRepair = (ScFarmlandRepair)data.data;
        // The govern reply class is ScFarmlandRepair; like the other single-plot replies, it
        // returns the one updated plot.
        farmlandManager.UpdateItemFromMessage(farmlandRepair.farmland);
    }

    private void hall_globalSpeedUp(IEvent data)
    {
        ScFarmlandSpeedUpAll farmlandSpeedUpAll = (ScFarmlandSpeedUpAll)data.data;
        farmlandManager.UpdateListFromMessage(farmlandSpeedUpAll.farmlandList);
    }
}
