/*
 * Sends daily-quest progress and reward requests as messages on the injected message dispatcher,
 * passing the caller's payload unchanged. Replies arrive under the same message types.
 */
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;

public class DailyQuestMessageSender : BasedMessageSender
{
    [Inject]
    public IMessageDispatcher messageDispatcher { get; set; }

    public void RequestDailyQuestProgress(object userInfo)
    {
        messageDispatcher.Dispatch(FarmMessageType.dailyQuest_getProgress, userInfo);

    }
    public void TakeRewardRequest(object obj)
    {
        messageDispatcher.Dispatch(FarmMessageType.dailyQuest_takeReward, obj);
    }
}
