/*
 * Forwards each DailyQuestGetProgressRequest heard on the context dispatcher to the message
 * sender's daily-quest progress request, passing a null argument.
 */
using strange.extensions.command.impl;
using UnityEngine;

public class DailyQuestCommand : EventCommand
{
    [Inject]
    public DailyQuestMessageSender messageSender { get; set; }

    public override void Execute()
    {
        Debug.Log("[DailyQuest] DailyQuestCommand start.");
        // Keeps the command from being released when Execute returns, since it goes on listening.
        Retain();
        dispatcher.AddListener(FarmEventType.DailyQuestGetProgressRequest, DailyQuestGetProgressRequest);

        Debug.Log("[DailyQuest] DailyQuestCommand end.");
    }

    private void DailyQuestGetProgressRequest()
    {
        messageSender.RequestDailyQuestProgress(null);
    }
}
