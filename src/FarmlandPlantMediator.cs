/*
 * Binds one FarmlandPlantView to the rest of the game. On registration it initialises the view,
 * gives it placeholder data if it has none, and ticks it from TimeMeter every second. It applies
 * Farmland updates that match the view's id. Clicks on the view become harvest, unlock or
 * info-panel events on the context dispatcher. Harvest animation, list refresh and native-ad
 * events from the view are forwarded outward.
 */
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;

public class FarmlandPlantMediator : EventMediator
{
    [Inject]
    public FarmlandPlantView view { get; set; }

    [Inject]
    public TimeMeter timeMeter { get; set; }


    [Inject]
    public PlayerManager playerManager { get; set; }

    public override void OnRegister()
    {

        view.Init();

        // The handlers below read view.farmland.id, so a placeholder built from the serialized
        // definition id is supplied when nothing is set yet.
        if (view.farmland == null)
        {
            view.getPlantInfo();
        }

        view.dispatcher.AddListener(view.OnPlantStateChangeEvent, OnPlantStateChangeRequest);
        // The parameterless handler is the one registered, so each one-second tick advances this
        // view with no id check.
        timeMeter.AddListener("OnOneSecondRunComplete", OnOneSecondRunComplete1);

        // All five completion events and FarmlandInfoUpdated share one handler, so each must carry
        // a Farmland as data or the cast in OnFarmlandInfoUpdated throws.
        dispatcher.AddListener(FarmEventType.FarmlandPlantRequestComplete, OnFarmlandInfoUpdated);
        dispatcher.AddListener(FarmEventType.FarmlandHarvestPlantRequestComplete, OnFarmlandInfoUpdated);
        dispatcher.AddListener(FarmEventType.FarmlandSingelPlantGrowingSpeedUpComplete, OnFarmlandInfoUpdated);
        dispatcher.AddListener(FarmEventType.FarmlandUnlockRequestComplete, OnFarmlandInfoUpdated);
        dispatcher.AddListener(FarmEventType.FarmlandGlobalPlantGrowingSpeedUpComplete, OnFarmlandInfoUpdated);

        dispatcher.AddListener(FarmEventType.FarmlandInfoUpdated, OnFarmlandInfoUpdated);
        // Speed-up requests are passed on whole to a string-named event rather than a
        // FarmEventType.
        view.dispatcher.AddListener(view.GrowingSpeedUpRequestEvent, RequestGrowingSpeedUp);

        view.dispatcher.AddListener(PlantView.HarvestSuccessAnimation, PlayHavestAnimation);
        view.dispatcher.AddListener(PlantView.FreshNextLandState, FreshNextLandStateRequest);

        // Ad requests raised on the view's dispatcher are raised again on the context dispatcher
        // under the same names.
        view.dispatcher.AddListener(FarmEventType.HallShowNativeAD, ShowNativeAD);
        view.dispatcher.AddListener(FarmEventType.HallHideNativeAD, HideNativeAD);

        view.dispatcher.AddListener(view.ResetTimeLimit, ResetTimeLimit);
        view.dispatcher.AddListener(view.RemoveTimeLimit, RemoveTimeLimit);
    }

    private void ShowNativeAD()
    {
        dispatcher.Dispatch(FarmEventType.HallShowNativeAD);
    }
    private void HideNativeAD()
    {
        dispatcher.Dispatch(FarmEventType.HallHideNativeAD);
    }

    private void PlayHavestAnimation()
    {

        // Sends the view itself, so the receiver knows which plot was harvested.
        dispatcher.Dispatch(FarmEventType.FarmPlayHarvestrAnimation, view);
    }

    private void FreshNextLandStateRequest()
    {
        // A plot going from LOCKED to IDLE triggers this, and it asks for a full list refresh with
        // no payload.
        dispatcher.Dispatch(FarmEventType.FarmlandFreshListInfoRequest);
    }
    private void ResetTimeLimit()
    {

    }
    private void RemoveTimeLimit()
    {

    }

    /// <summary>
    /// Expects a boxed int definition id as data and advances the view only when that id matches
    /// this plot.
    /// </summary>
    protected virtual void OnOneSecondRunComplete(IEvent data)
    {
        int defId = (int)data.data;
        if (defId == view.farmland.id)
        {
            view.OnTimeFunction();
        }
    }

    protected virtual void OnOneSecondRunComplete1()
    {
        view.OnTimeFunction();
    }

    /// <summary>
    /// The event is forwarded whole, so the receiver finds the view's Farmland in its data.
    /// </summary>
    public void RequestGrowingSpeedUp(IEvent data)
    {
        dispatcher.Dispatch("TFPlayerCommand_UsingFertilizerEvent", data);
    }

    /// <summary>
    /// The data is the state the view asked for, not the plot's current state; the current state is
    /// read from view.farmland to decide which request to send.
    /// </summary>
    protected void OnPlantStateChangeRequest(IEvent data)
    {
        FarmlandState state = (FarmlandState)data.data;

        switch (state)
        {
            case FarmlandState.IDLE:
                //如果请求解锁
                if (view.farmland.stateCode == (int)FarmlandState.WORK_DONE)
                {
                    Debug.LogWarningFormat("发送--{0}--收获请求", view.farmland.id);
                    dispatcher.Dispatch(FarmEventType.FarmlandHarvestPlantRequest, view.farmland.id);
                    break;
                }
                else
                {
                    // Unlock is checked against the local coin balance first. With 1500 coins and
                    // a 2000 requirement, only the notice appears and no request is sent.
                    if (playerManager.player.coin < view.farmland.unlockRequirement)
                    {
                        Debug.LogWarningFormat("解锁失败 当前金币--{0}--不足--{1}", playerManager.player.coin, view.farmland.unlockRequirement);
                        FarmLandNotice.ShowNotice("金币不足哦~", Vector3.zero);
                        break;
                    }
                    Debug.LogWarningFormat("发送--{0}--解锁请求", view.farmland.id);
                    dispatcher.Dispatch(FarmEventType.FarmlandUnlockRequest, view.farmland.id);
                }
                break;
            // HEALTHY_WORKING is asked for by both IDLE and TROUBLED plots. A TROUBLED plot opens
            // the govern panel; any other state opens the plant info panel.
            case FarmlandState.HEALTHY_WORKING:
                if (view.farmland.stateCode == (int)FarmlandState.TROUBLED)
                {
                    dispatcher.Dispatch(FarmEventType.HallOpenGovernInfoPanel, view.farmland);
                    break;
                }
                else
                {
                    dispatcher.Dispatch(FarmEventType.HallOpenPlantInfoPanel, view.farmland);
                }

                break;
        }
    }

    private void OnFarmlandInfoUpdated(IEvent data)
    {
        Farmland farmland = (Farmland)data.data;
        // Each plot's mediator hears every update, so updates meant for other plots are dropped
        // here.
        if (farmland.id != view.farmland.id)
            return;
        view.SetData(farmland);
    }
}
