/*
 * Listens on the message dispatcher for booster_getProgress and re-raises it on the context
 * dispatcher as BoosterGetQuestComplete, which FertilizerInfoPanelMediator listens for.
 */
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;

/// <summary>
/// 促销任务的消息处理
/// </summary>
public class BoosterMessageHandler : EventCommand
{
    [Inject]
    public IMessageDispatcher messageDispatcher { get; set; }
    [Inject(ContextKeys.CONTEXT_DISPATCHER)]
    public IEventDispatcher contextDispathcer { get; set; }
    public override void Execute()
    {
        // Retain keeps this command alive after Execute, so it stays registered for every later
        // reply.
        Retain();
        messageDispatcher.AddListener(FarmMessageType.booster_getProgress, booster_getProgress);
    }

    void booster_getProgress(IEvent data)
    {
        
        // The incoming event is passed on as the payload, not read here.
        contextDispathcer.Dispatch(FarmEventType.BoosterGetQuestComplete,data);
    }
}
