/*
 * Handles player events on the context dispatcher. Execute retains the command and listens for
 * login success and fertilizer-use requests. On login it dispatches HallEnterReq, sends the
 * enter-game message and dispatches GameStarted, in that order. The coin and energy handlers
 * change the player through PlayerManager, which holds the cached Player.
 */
using UnityEngine;
using strange.extensions.command.impl;
using strange.extensions.dispatcher.eventdispatcher.api;

public class PlayerCommand : EventCommand
{
    //派发金币数量变化的消息
    public const string FreshPlayerCoinNumberEvent = "TFPlayerCommand_FreshPlayerCoinNumber";
    public const string SetPlayerCoinNumberEvent = "TFPlayerCommand_SetPlayerCoinNumber";
    public const string FreshFertilizerCountEvent = "TFPlayerCommand_FreshFertilizerCountEvent";
    public const string HarverPlantCompleteEvent = "TFPlayerCommand_HarverPlantCompleteEvent";
    public const string UsingFertilizerEvent = "TFPlayerCommand_UsingFertilizerEvent";


    [Inject]
    public PlayerManager playerManager { get; set; }

    [Inject]
    public FarmlandMessageSender messageSender { get; set; }

    [Inject]
    public PlayerMessageSender playerMessageSender { get; set; }

    public override void Execute()
    {
        Retain();

        dispatcher.AddListener(FarmEventType.AccountLoginSuccess, OnAccountLoginSuccess);
        dispatcher.AddListener(UsingFertilizerEvent, UsingFertilizerRequest);
    }

    #region 金币异常

    private void OnAccountLoginSuccess()
    {
        Debug.Log("[Player] OnAccountLoginSuccess");

        dispatcher.Dispatch(FarmEventType.HallEnterReq);
        this.playerMessageSender.CsEnterGame();
        dispatcher.Dispatch(FarmEventType.GameStarted);
    }

    private void FreshPlayerCoinNumber(IEvent data)
    {
        // The payload is unboxed straight to int, so a payload of another type throws
        // InvalidCastException. The value is a delta: e.g. coin 100 with data -30 becomes 70. The
        // result is then saved and the avatar coin view is told to refresh.
        playerManager.player.coin += (int)data.data;
        playerManager.SavePlayer();
        this.dispatcher.Dispatch("TinyFarmUIMainView_UpdateAvatarCoinNumberEvent");
    }

    private void SetPlayerCoinNumber(IEvent data)
    {
        // Unlike the handler above, this replaces the coin count with the payload rather than
        // adding to it.
        playerManager.player.coin = (int)data.data;
        playerManager.SavePlayer();
        this.dispatcher.Dispatch("TinyFarmUIMainView_UpdateAvatarCoinNumberEvent");
    }

    private void FreshFertilizerCount(IEvent data)
    {
        playerManager.player.energy += (int)data.data;
        playerManager.SavePlayer();
    }

    private void HarverPlantComplete(IEvent data)
    {
        Farmland farmland = (Farmland)data.data;
        // This adds the harvest coin without calling SavePlayer, so the change stays in memory
        // until a later save.
        playerManager.player.coin += farmland.Proceed.coin;
    }
    //请求加速
    private void UsingFertilizerRequest(IEvent data)
    {
        Farmland farmland = (Farmland)data.data;
        // Energy isn't decremented here. With none left, it opens the speed-up panel for the same
        // farmland instead of sending a request.
        if (playerManager.player.energy > 0)
        {
            messageSender.SendSinglePlantGrowingSpeedUpRequest(farmland.id, PropId.Energy);
            Debug.LogWarningFormat("当前营养液剩余-->{0}", playerManager.player.energy);
        }
        else
            dispatcher.Dispatch(FarmEventType.HallOpenGrowingSpeedUPInfoPanel, farmland);
    }
    #endregion
}
