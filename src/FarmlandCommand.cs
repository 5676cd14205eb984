/*
 * Retained command that listens on the context dispatcher for farmland request events and turns
 * each one into a call on FarmlandMessageSender. Harvest, unlock and govern requests carry a bare
 * int definition id. Plant and speed-up requests carry an object array. The refresh request
 * carries nothing.
 */
using UnityEngine;
using strange.extensions.context.api;
using strange.extensions.command.impl;
using strange.extensions.dispatcher.eventdispatcher.api;

public class FarmlandCommand : EventCommand
{
    [Inject]
    public FarmlandMessageSender messageSender { get; set; }

    public override void Execute()
    {
        Debug.Log("[Farmland] FarmlandCommand start.");
        // Without Retain the command would be released after Execute, and the listeners below
        // would go with it.
        Retain();

        // Each of the six request events stays bound for as long as the retained command lives.
        dispatcher.AddListener(FarmEventType.FarmlandHarvestPlantRequest, FarmlandHarvestPlantRequest);
        dispatcher.AddListener(FarmEventType.FarmlandUnlockRequest, FarmlandUnlockPlantRequest);
        dispatcher.AddListener(FarmEventType.FarmlandGovernPlantRequest, FarmlandGovernPlantRequest);
        dispatcher.AddListener(FarmEventType.FarmlandSingelPlantGrowingSpeedUpRequest, FarmlandSingelPlantGrowingSpeedUpRequest);
        dispatcher.AddListener(FarmEventType.FarmlandPlantRequest, FarmlandPlantPlantRequest);
        dispatcher.AddListener(FarmEventType.FarmlandFreshListInfoRequest, FarmlandFreshListInfoRequest);

        Debug.Log("[Farmland] FarmlandCommand Initialized.");
    }

    private void FarmlandHarvestPlantRequest(IEvent data)
    {
        // The payload must be a boxed int; any other boxed type throws InvalidCastException when
        // it is unboxed.
        messageSender.SendHarvestPlantRequest((int)data.data);
    }

    private void FarmlandUnlockPlantRequest(IEvent data)
    {
        messageSender.SendUnlockPlantRequest((int)data.data);
    }

    private void FarmlandGovernPlantRequest(IEvent data)
    {
        messageSender.SendGovernPlantRequest((int)data.data);
    }

    /// <summary>
    /// The payload must be an object array with farmland definition id at index 0 and price type at
    /// index 1. A shorter array throws.
    /// </summary>
    private void FarmlandSingelPlantGrowingSpeedUpRequest(IEvent data)
    {
        object[] datas = (object[])data.data;
        int farmlandDefId = (int)datas[0];
        int priceType = (int)datas[1];
        messageSender.SendSinglePlantGrowingSpeedUpRequest(farmlandDefId, priceType);
    }

    /// <summary>
    /// Same payload layout as the speed-up request: definition id first, then price type.
    /// </summary>
    private void FarmlandPlantPlantRequest(IEvent data)
    {
        object[] datas = (object[])data.data;
        int farmlandDefId = (int)datas[0];
        int priceType = (int)datas[1];
        messageSender.SendPlantPlantRequest(farmlandDefId, priceType);
    }

    /// <summary>
    /// This listener takes no argument, so any payload sent with the refresh event is dropped; the
    /// dispatcher accepts such parameterless listeners.
    /// </summary>
    private void FarmlandFreshListInfoRequest() {
        messageSender.FarmlandFreshListInfoRequest();
    } 
}
