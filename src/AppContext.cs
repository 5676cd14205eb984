/*
 * Strange IoC context that wires the whole app in mapBindings. It binds environment and app
 * properties first, then SDK, ads, views, game definitions, and network and message configuration.
 * After that, each feature gets singletons plus setup commands keyed by FarmEventType. Bound
 * commands do not run here; each runs only when its event is dispatched, and START is bound once
 * to StartCommand. Order matters where a binding reads an earlier one: app properties are built
 * from the environment, and the view registry is resolved from the ViewFactory just bound.
 */
using Zalrevik;
using strange.extensions.context.impl;
using UnityEngine;
using System;
using strange.extensions.context.api;
using strange.extensions.command.api;

public class AppContext : MVCSContext
{
    public AppContext(MonoBehaviour view) : base(view)
    {
    }

    /// <summary>
    /// AppContextView uses this overload with MANUAL_LAUNCH, so binding waits for its explicit
    /// Launch call.
    /// </summary>
    public AppContext(MonoBehaviour view, ContextStartupFlags flags) : base(view, flags)
    {
    }

    private void BeforeMapBindings()
    {
        // Runs before any binding below, so profiles and the custom JSON importer are set before
        // the environment is read; channel and build type are fixed to demo and debug here.
        Zalrevik.Env.activeProfiles = EnvCfg.GetProfiles(false, AppChannelType.demo, AppBuildType.debug);
        LitJsonUtils.RegisterCustomImporter();
    }

    protected override void mapBindings()
    {
        BeforeMapBindings();

        // With multi-touch off, Unity reports only a single touch at a time.
        Input.multiTouchEnabled = false;

        AsyncTaskUtils.Invoke(() =>
        {
        }, 0f);

        var env = Zalrevik.Env.sharedInstance;
        // Bound as a value, so every IEnvironment injection receives this same instance.
        injectionBinder.Bind<IEnvironment>().ToValue(env);
        // Built once from env; AccountManager and AccountMessageSender read provider ids and
        // runtime platform from this object.
        injectionBinder.Bind<AppProperties>().ToValue(new AppPropertiesCfg().CreateAppProperties(env));

        // 创建SDK管理器
        injectionBinder.Bind<SdkManager>().ToSingleton();

        // Ads config is created and initialized eagerly, and only the service it produces is
        // exposed for injection.
        var adsCfg = new AdsCfg();
        adsCfg.env = env;
        adsCfg.Initialize();
        injectionBinder.Bind<AdsServiceLike>().ToValue(adsCfg.adsService);

        // ViewFactory is resolved immediately so that the same instance is also bound as
        // ViewRegistry, and ViewCfg then registers views into it.
        injectionBinder.Bind<ViewFactory>().ToSingleton();
        var viewFactory = injectionBinder.GetInstance<ViewFactory>();
        injectionBinder.Bind<ViewRegistry>().ToValue(viewFactory);
        ViewCfg.DoConfig(injectionBinder.GetInstance<ViewRegistry>());

        // SdkCommand is created only when SdkCommandSetup is dispatched.
        commandBinder.Bind(FarmEventType.SdkCommandSetup).To<SdkCommand>();

        ScreenManager.Instance.Initialize();

        Debug.LogFormat("[AppContext] Bind StartCommand");
        // Once() drops the binding after the first START, so StartCommand runs a single time.
        commandBinder.Bind(ContextEvent.START).To<StartCommand>().Once();
        Debug.LogFormat("[AppContext] Bind StartCommand ...");

        // 弹窗管理器
        injectionBinder.Bind<PopupMediator>().ToSingleton();

        // Game definitions are initialized before binding, and TFGameOption is bound to the
        // options object held by this instance.
        var gameDefManager = new GameDefManager();
        gameDefManager.Initialize();
        injectionBinder.Bind<GameDefManager>().ToValue(gameDefManager);
        injectionBinder.Bind<TFGameOption>().ToValue(gameDefManager.gameOptions);

        Debug.LogFormat("[AppContext] NetworkCfg start");
        // Both configs receive the context itself and add their own bindings to it.
        new NetworkCfg().DoContextConfig(this);
        new MessageCfg().DoContextConfig(this);

        #region System
        injectionBinder.Bind<SystemManager>().ToSingleton();
        injectionBinder.Bind<TinyFarm.System.SystemMessageSender>().ToSingleton();
        commandBinder.Bind(FarmEventType.SystemMessageHandlerSetup).To<SystemMessageHandler>();
        #endregion

        #region Account
        // Account, like most feature regions below, binds a singleton sender (sometimes a manager
        // too) plus a Command and a MessageHandler, each created when its setup event is
        // dispatched. AccountCommand reacts to client requests; AccountMessageHandler reacts to
        // server replies.
        injectionBinder.Bind<AccountManager>().ToSingleton();
        injectionBinder.Bind<AccountMessageSender>().ToSingleton();
        commandBinder.Bind(FarmEventType.AccountCommandSetup).To<AccountCommand>();
        commandBinder.Bind(FarmEventType.AccountMessageHandlerSetup).To<AccountMessageHandler>();

        // 创建视图逻辑映射
        mediationBinder.Bind<LoginView>().To<LoginMediator>();

        Debug.LogFormat("[AppContext] Account Initialized");
        #endregion
        #region Player
        injectionBinder.Bind<PlayerManager>().ToSingleton();
        injectionBinder.Bind<PlayerMessageSender>().ToSingleton();
        commandBinder.Bind(FarmEventType.PlayerCommandSetup).To<PlayerCommand>();
        commandBinder.Bind(FarmEventType.PlayerMessageHandlerSetup).To<PlayerMessageHandler>();

        Debug.LogFormat("[AppContext] Player Initialized");
        #endregion

        #region Hall
        injectionBinder.Bind<HallMessageSender>().ToSingleton();
        commandBinder.Bind(FarmEventType.HallCommandSetup).To<HallCommand>();
        commandBinder.Bind(FarmEventType.HallMessageHandlerSetup).To<HallMessageHandler>();

        #endregion


        #region DailyQuest
        injectionBinder.Bind<DailyQuestMessageSender>().ToSingleton();
        commandBinder.Bind(FarmEventType.DailyQuestCommandStuep).To<DailyQuestCommand>();
        commandBinder.Bind(FarmEventType.DailyQuestMessageHandlerSetup).To<DailyQuestMessageHandler>();


        #endregion


        #region OrderForm

        injectionBinder.Bind<OrderFormMessageSender>().ToSingleton();
        commandBinder.Bind(FarmEventType.OrderFormCommandStuep).To<OrderFormCommand>();
        commandBinder.Bind(FarmEventType.OrderFormMessageHandlerSetup).To<OrderFormMessageHandler>();

        #endregion


        #region Farmland
        injectionBinder.Bind<FarmlandManager>().ToSingleton();
        injectionBinder.Bind<FarmlandMessageSender>().ToSingleton();
        commandBinder.Bind(FarmEventType.FarmlandCommandStuep).To<FarmlandCommand>();
        commandBinder.Bind(FarmEventType.FarmlandMessageHandlerSetup).To<FarmlandMessageHandler>();

        #endregion


        #region Calender
        injectionBinder.Bind<CalenderMessageSender>().ToSingleton();
        commandBinder.Bind(FarmEventType.CalenderCommandSetup).To<CalenderCommand>();
        commandBinder.Bind(FarmEventType.CalenderMessageHandlerSetup).To<CalenderMessageHandler>();

        #endregion


        #region Booster
        injectionBinder.Bind<BoosterMessageSender>().ToSingleton();
        commandBinder.Bind(FarmEventType.BoosterCommandSetup).To<BoosterCommand>();
        commandBinder.Bind(FarmEventType.BoosterMessageHandlerSetup).To<BoosterMessageHandler>();

        #endregion


        #region Lottery
        injectionBinder.Bind<LotteryMessageSender>().ToSingleton();
        commandBinder.Bind(FarmEventType.LotteryCommandSetup).To<LotteryCommand>();
        commandBinder.Bind(FarmEventType.LotteryMessageHandlerSetup).To<LotteryMessageHandler>();

        #endregion


        #region WareHouse
        injectionBinder.Bind<WareHouseMessageSender>().ToSingleton();
        commandBinder.Bind(FarmEventType.WareHouseCommandSetup).To<WareHouseCommand>();
        commandBinder.Bind(FarmEventType.WareHouseMessageHandlerSetup).To<WareHouseMessageHandler>();
        #endregion

        #region Steal
        injectionBinder.Bind<StealMessageSender>().ToSingleton();
        commandBinder.Bind(FarmEventType.StealCommandSetup).To<StealCommand>();
        commandBinder.Bind(FarmEventType.StealMessageHandlerSetup).To<StealMessageHandler>();


        #endregion

        #region Task

        // Task binds only a model singleton and ties no commands to it.
        injectionBinder.Bind<Task.TaskModel>().ToSingleton();

        #endregion

        #region TimeMeter

        injectionBinder.Bind<TimeMeter>().ToSingleton();
        // This setup command is keyed by a plain string rather than a FarmEventType member, so it
        // must be dispatched with exactly this string.
        commandBinder.Bind("TimeMeterSetup").To<TimeMeterCommand>();
        // The mediator is created and injected when a TimeMeterView registers with the context.
        mediationBinder.Bind<TimeMeterView>().To<TimeMeterMediator>();
        #endregion


        // 创建视图逻辑映射
        mediationBinder.Bind<FarmlandPlantView>().To<FarmlandPlantMediator>();
        // Each view in this list gets its paired mediator created and injected when the view
        // registers with the context.
        mediationBinder.Bind<TinyFarmInfoPanelController>().To<TinyFarmInfoPanelControllerMediator>();
        mediationBinder.Bind<GovernInfoPanelView>().To<GovernInfoPanelMediator>();
        mediationBinder.Bind<GrowingSpeedUPInfoPanelView>().To<GrowingSpeedUPInfoPanelMediator>();
        mediationBinder.Bind<PlantPlantInfoPanelView>().To<PlantPlantInfoPanelMediator>();
        mediationBinder.Bind<WarehouseInfoPanelView>().To<WarehouseInfoPanelMediator>();
        mediationBinder.Bind<OrderFormInfoPanelView>().To<OrderFormInfoPanelMediator>();
        mediationBinder.Bind<ChestInfoPanelView>().To<ChestInfoPanelMediator>();
        mediationBinder.Bind<TransportCarInfoPanelView>().To<TransportCarInfoPanelMediator>();
        mediationBinder.Bind<GlobalSpeedUPInfoPanelView>().To<GlobalSpeedUPInfoPanelMediator>();
        mediationBinder.Bind<TinyFarmUIMainView>().To<TinyFarmUIMainMediator>();
        mediationBinder.Bind<CashOutUIMainView>().To<TinyFarmCashOut.CashOutUIMainMediator>();
        mediationBinder.Bind<DailyQuestInfoPanelView>().To<DailyQuestInfoPanelMediator>();
        mediationBinder.Bind<OrderFormRecordPanelView>().To<OrderFormRecordPanelMediator>();
        mediationBinder.Bind<CalenderInfoPanelView>().To<CalenderInfoPanelMediator>();
        mediationBinder.Bind<FertilizerInfoPanelView>().To<FertilizerInfoPanelMediator>();
        mediationBinder.Bind<LotteryPanelView>().To<LotteryPanelMediator>();
        mediationBinder.Bind<StealPanelView>().To<StealPanelMediator>();
    }

    protected override void postBindings()
    {
        Debug.LogFormat("[AppContext] postBindings start ...");
        // The override only adds logging; the base post-binding step must still run.
        base.postBindings();
        Debug.LogFormat("[AppContext] postBindings finish ...");
    }
}
