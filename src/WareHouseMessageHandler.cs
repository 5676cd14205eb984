/*
 * A command that stays alive after Execute. It turns each backpack_getItemList reply into a list
 * of WareHouseItem and publishes it as WareHouseGetBagSuccess on the context dispatcher.
 */
using Zalrevik;
using strange.extensions.command.impl;
using strange.extensions.dispatcher.eventdispatcher.api;

public class WareHouseMessageHandler : EventCommand
{
    [Inject] public IMessageDispatcher messageDispatcher { get; set; }
    [Inject] public GameDefManager gameDefManager { get; set; }
    [Inject] public FarmlandManager farmlandManager { get; set; }
    [Inject(strange.extensions.context.api.ContextKeys.CONTEXT_DISPATCHER)]
    public IEventDispatcher contextDispathcer { get; set; }

    public override void Execute()
    {
        Retain();
        messageDispatcher.AddListener(FarmMessageType.wareHouse_getBag, wareHouse_getBag);
    }

    void wareHouse_getBag(IEvent data)
    {
        // data.data must be a ScBackpackGetItemList. Each PsBackpackItem becomes one
        // WareHouseItem, and its definition and sprite path are looked up by propDefId through
        // GameDefManager and FarmlandManager.
        System.Collections.Generic.IList<WareHouseItem> allItems = CollectionUtils.Collect<PsBackpackItem, WareHouseItem>(((ScBackpackGetItemList)data.data).items, (source) =>
        {
            WareHouseItem item = new WareHouseItem();
            item.id = source.propDefId;
            item.count = source.number;
            item.propDef = gameDefManager.GetPropDefById(item.id);
            item.spritePath = farmlandManager.GetPlantSpritePath(item.id);
            return item;
        });
        // The converted list is the payload, not the original event.
        contextDispathcer.Dispatch(FarmEventType.WareHouseGetBagSuccess, allItems);
    }

}
