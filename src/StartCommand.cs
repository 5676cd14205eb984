/*
 * Runs the startup sequence. It dispatches setup events for the SDK, a timer and each feature's
 * command and message handler, starts a repeating tick on SystemManager, and then requests login.
 * Each setup is a separate dispatch in a fixed order, so moving a line changes which listeners
 * exist when later events fire. Steal setup comes after the login request, unlike every other
 * feature.
 */
using strange.extensions.command.impl;
using UnityEngine;

public class StartCommand : EventCommand
{
    [Inject]
    public SystemManager systemManager { get; set; }

    public override void Execute()
    {
        Debug.Log("[Start] StartCommand Execute start");

        // SDK setup comes first, so its GameStarted and AdsCommonEvent listeners are in place
        // before any later dispatch.
        dispatcher.Dispatch(FarmEventType.SdkCommandSetup);

        // This is a raw string event type, unlike the FarmEventType members used everywhere else
        // here.
        dispatcher.Dispatch("TimeMeterSetup");


        dispatcher.Dispatch(FarmEventType.SystemMessageHandlerSetup);

        dispatcher.Dispatch(FarmEventType.AccountCommandSetup);
        dispatcher.Dispatch(FarmEventType.AccountMessageHandlerSetup);

        dispatcher.Dispatch(FarmEventType.PlayerCommandSetup);
        dispatcher.Dispatch(FarmEventType.PlayerMessageHandlerSetup);

        dispatcher.Dispatch(FarmEventType.HallCommandSetup);
        dispatcher.Dispatch(FarmEventType.HallMessageHandlerSetup);

        dispatcher.Dispatch(FarmEventType.FarmlandCommandStuep);
        dispatcher.Dispatch(FarmEventType.FarmlandMessageHandlerSetup);

        dispatcher.Dispatch(FarmEventType.DailyQuestCommandStuep);
        dispatcher.Dispatch(FarmEventType.DailyQuestMessageHandlerSetup);

        dispatcher.Dispatch(FarmEventType.OrderFormCommandStuep);
        dispatcher.Dispatch(FarmEventType.OrderFormMessageHandlerSetup);

        dispatcher.Dispatch(FarmEventType.CalenderCommandSetup);
        dispatcher.Dispatch(FarmEventType.CalenderMessageHandlerSetup);

        dispatcher.Dispatch(FarmEventType.BoosterCommandSetup);
        dispatcher.Dispatch(FarmEventType.BoosterMessageHandlerSetup);

        dispatcher.Dispatch(FarmEventType.LotteryCommandSetup);
        dispatcher.Dispatch(FarmEventType.LotteryMessageHandlerSetup);

        dispatcher.Dispatch(FarmEventType.WareHouseCommandSetup);
        dispatcher.Dispatch(FarmEventType.WareHouseMessageHandlerSetup);

        // Starts repeated calls to systemManager.onTick through AsyncTaskUtils, after every
        // feature setup except Steal.
        AsyncTaskUtils.StartRepeatingOneOne(systemManager.onTick);

        // The login request is dispatched before StealCommandSetup and StealMessageHandlerSetup.
        dispatcher.Dispatch(FarmEventType.AccountLoginEnterReq);

        dispatcher.Dispatch(FarmEventType.StealCommandSetup);
        dispatcher.Dispatch(FarmEventType.StealMessageHandlerSetup);

        Debug.Log("[Start] StartCommand Execute end");
    }
}
