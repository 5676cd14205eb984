/*
 * Handles server system messages as a retained command. Execute registers three listeners on the
 * message dispatcher. A keep-alive reply is only logged. An error is logged and forwarded as a
 * SystemNotice event carrying its message. A game-options reply is turned into an option map and
 * handed to gameDefManager.
 */
using Zalrevik;
using strange.extensions.command.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;

public class SystemMessageHandler : EventCommand
{
    [Inject]
    public GameDefManager gameDefManager { get; set; }

    [Inject]
    public IMessageDispatcher messageDispatcher { get; set; }

    public override void Execute()
    {
        // Retain keeps the command from being released after Execute returns, so the listeners
        // registered below stay attached.
        Retain();
        messageDispatcher.AddListener(FarmMessageType.system_keepAlive, system_keepAlive);
        messageDispatcher.AddListener(FarmMessageType.system_getGpvGameOptions, system_getGpvGameOptions);
        messageDispatcher.AddListener(FarmMessageType.system_error, system_error);
        UnityEngine.Debug.Log("[Account] MetadataMessageHandler Initialized.");
    }

    private void system_keepAlive(IEvent e)
    {
        Debug.LogFormat("[Message] system_keepAlive {0}", e.data);
    }

    private void system_error(IEvent e)
    {
        Debug.LogFormat("[Message] system_error {0}", e.data);
        // The cast assumes the payload is an ScSystemError and throws InvalidCastException
        // otherwise.
        ScSystemError dto = (ScSystemError) e.data;
        dispatcher.Dispatch(FarmEventType.SystemNotice, dto.message);
    }

    private void system_getGpvGameOptions(IEvent e)
    {
        UnityEngine.Debug.LogFormat("[Message] system_getGpvGameOptions {0}", e.data);
        ScSystemGetGpvGameOptions dto = (ScSystemGetGpvGameOptions) e.data;
        // The map is keyed by each option's optionId, with value1 as its value. For example, an
        // item with optionId "a" and value1 "1" becomes the entry "a" → "1".
        var optionMap = CollectionUtils.ToMap<PsGpvGameOption, string, string>(
            dto.items,
            delegate(PsGpvGameOption input) { return input.optionId; },
            delegate(PsGpvGameOption input) { return input.value1; });
        gameDefManager.UpdateRemoteProperties(optionMap);
    }
}
