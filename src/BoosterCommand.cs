/*
 * A command that stays alive after Execute and passes each BoosterGetQuestRequest event to
 * BoosterMessageSender, which sends booster_getProgress.
 */
using strange.extensions.command.impl;
using UnityEngine;

public class BoosterCommand : EventCommand
{
    [Inject]
    public BoosterMessageSender messageSender { get; set; }

    public override void Execute()
    {
        // Retain stops the command from being released when Execute returns, so the listener added
        // below keeps firing.
        Retain();
        Debug.Log("[Booster] BoosterCommand start.");
        dispatcher.AddListener(FarmEventType.BoosterGetQuestRequest, BoosterGetQuestRequest);

        Debug.Log("[Booster] BoosterCommand Initialized.");
    }

    void BoosterGetQuestRequest(strange.extensions.dispatcher.eventdispatcher.api.IEvent data)
    {
        messageSender.BoosterGetQuestRequest(data);
    }
}
