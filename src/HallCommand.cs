/*
 * Retained command that turns hall UI events on the context dispatcher into actions. Entering the
 * hall opens the Hall panel. The chest, transport car and global speed-up requests go to the
 * server through the two message senders. Results come back through HallMessageHandler and
 * FarmlandMessageHandler.
 */
using UnityEngine;
using strange.extensions.command.impl;

public class HallCommand : EventCommand
{
    [Inject]
    public PopupMediator popupMediator { get; set; }
    [Inject]
    public HallMessageSender messageSender { get; set; }
    [Inject]
    public FarmlandMessageSender farmSender { get; set; }

    public override void Execute()
    {
        Debug.Log(string.Format("[Hall] Command start."));
        Retain();

        dispatcher.AddListener(FarmEventType.HallEnterReq, OnHallEnterReq);
        dispatcher.AddListener(FarmEventType.HallGetTransportCarRewardRequest, FarmlandGetTransportCarRewardRequest);
        dispatcher.AddListener(FarmEventType.HallGetChestRewardRequest, FarmlandGetChestRewardRequest);
        // Global speed-up goes through FarmlandMessageSender, not HallMessageSender, and its reply
        // is applied by FarmlandMessageHandler.
        dispatcher.AddListener(FarmEventType.FarmlandGlobalPlantGrowingSpeedUpRequest, FarmlandGlobalPlantGrowingSpeedUpRequest);
        Debug.Log(string.Format("[Hall] Command Initialized."));
    }

    private void OnHallEnterReq()
    {
        Debug.Log(string.Format("[Hall] OnHallEnterReq."));
        popupMediator.OpenPanel(PanelKeys.Hall);
    }

    /// <summary>
    /// 物资车奖励请求
    /// </summary>
    private void FarmlandGetTransportCarRewardRequest()
    {
        messageSender.FarmlandGetTransportCarRewardRequest();
    }

    /// <summary>
    /// 宝箱奖励请求
    /// </summary>
    private void FarmlandGetChestRewardRequest()
    {
        messageSender.FarmlandGetChestRewardRequest();
    }

    /// <summary>
    /// 全体加速
    /// </summary>
    private void FarmlandGlobalPlantGrowingSpeedUpRequest()
    {
        farmSender.GlobalSpeedUPRequset();
    }
}
