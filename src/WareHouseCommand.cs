/*
 * Retained command that forwards each WareHouseGetBagRequest event from the context dispatcher to
 * the warehouse message sender.
 */
using strange.extensions.command.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;

public class WareHouseCommand : EventCommand
{
    [Inject]
    public WareHouseMessageSender messageSender { get; set; }


    public override void Execute()
    {
        Retain();
        Debug.Log("[WareHouse] WareHouseCommand start.");

        dispatcher.AddListener(FarmEventType.WareHouseGetBagRequest, WareHouseGetBagRequest);


        Debug.Log("[WareHouse] WareHouseCommand end.");
    }

    private void WareHouseGetBagRequest(IEvent data)
    {
        // The whole event is passed to the sender, not just its payload.
        messageSender.WareHouseGetBagRequest(data);
    }
}
