using strange.extensions.context.impl;
using strange.extensions.injector.api;

using RedGift;

using Zalrevik.Data;

namespace RedLottery
{
    /// <summary>
    /// Sets the lottery up in a context that has bound IEnvironment and MessageSourceAccessor: the
    /// red-gift module it runs beside (the welcome page waits for the red-gift views), the round
    /// table, the kept user quests, LotteryView's mediator, and the command that runs the
    /// lottery's rules on CommandSetup and on each request.
    /// </summary>
    public class RedLotteryConfiguration
    {
        public void DoContextConfig(MVCSContext context)
        {
            new RedGiftConfiguration().DoContextConfig(context);

            IInjectionBinder injectionBinder = context.injectionBinder;

            GameDefRepositoryFactory factory = new GameDefRepositoryFactory();
            factory.AddConfigTableMeta(typeof(RoundDef), "Config/metadata", "lotteryRounds");
            injectionBinder.Bind<RoundDefRepository>().ToValue(factory.GetRepository<RoundDefRepository>());
            injectionBinder.Bind<UserQuestResultRepository>().ToSingleton();

            context.mediationBinder.Bind<LotteryView>().To<LotteryMediator>();

            context.commandBinder.Bind(LotteryEventType.CommandSetup).To<LotteryCommand>().Once();
            context.commandBinder.Bind(LotteryEventType.UserQuestListReq).To<LotteryCommand>();
            context.commandBinder.Bind(LotteryEventType.UserQuestJoinReq).To<LotteryCommand>();
            context.commandBinder.Bind(LotteryEventType.UserQuestResultListReq).To<LotteryCommand>();
            context.commandBinder.Bind(LotteryEventType.WinningUserListReq).To<LotteryCommand>();
            context.commandBinder.Bind(LotteryEventType.SpiRedGiftRewardReceived).To<LotteryCommand>();
        }
    }
}
