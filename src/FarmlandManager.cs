/*
 * Turns server PsFarmland messages into Farmland objects, matched by definition id against a
 * private list. Each updated object is announced with FarmlandInfoUpdated on the context
 * dispatcher. The class also maps definition ids to sprite resource paths and caches loaded
 * sprites by name.
 */
using System.Collections.Generic;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;

public class FarmlandManager
{
    /// <summary>
    /// Sprite cache keyed by the caller's name. A failed load stores null, and that null is
    /// returned on later calls without retrying.
    /// </summary>
    private Dictionary<string, UnityEngine.Sprite> plantSprite = new Dictionary<string, UnityEngine.Sprite>();

    [Inject(ContextKeys.CONTEXT_DISPATCHER)]
    public IEventDispatcher contextDispatcher { get; set; }

    private List<Farmland> _farmlands = new List<Farmland>();
    public void UpdateListFromMessage(List<PsFarmland> sourceItems)
    {
        foreach (PsFarmland source in sourceItems)
        {
            UpdateItemFromMessage(source);
        }
        foreach (Farmland farmland in getFarmlandList())
        {
            contextDispatcher.Dispatch(FarmEventType.FarmlandInfoUpdated, farmland);
        }
    }

    public void UpdateItemFromMessage(PsFarmland source)
    {
        Farmland target = DoUpdateFarmland(source);
        if (target == null)
        {
            return;
        }
        contextDispatcher.Dispatch(FarmEventType.FarmlandInfoUpdated, target);
    }

    /// <summary>
    /// Reuses the record stored for the id when there is one and overwrites its fields; otherwise
    /// it fills a fresh Farmland. name and Proceed are not touched by this method.
    /// </summary>
    private Farmland DoUpdateFarmland(PsFarmland source)
    {
        Farmland farmland = GetByDefId(source.farmlandDefId);
        if (farmland == null)
        {
            farmland = new Farmland();
        }
        farmland.id = source.farmlandDefId;
        farmland.stateCode = source.stateCode;
        farmland.cost = source.plantPriceCoin;
        farmland.remainingTimeCost = source.countDown;

        farmland.remainingStateTime = source.stateCountDown;
        farmland.totalTimeCost = source.workDuration;
        farmland.unlockRequirement = source.unlockPriceCoin;
        // The image path follows from the id alone; for example, id 3 gives the folder plus that
        // plant's fixed resource name.
        farmland.plantImagePath = GetPlantSpritePath(farmland.id);
        return farmland;
    }

    public Farmland GetByDefId(int defId)
    {
        // Linear search where the first match wins; returns null when no record has the id.
        foreach (Farmland farmland in _farmlands)
        {
            if (farmland.id == defId)
                return farmland;
        }
        return null;
    }

    public List<Farmland> getFarmlandList()
    {
        // Returns the live list rather than a copy, so a caller that edits it changes the
        // manager's state.
        return _farmlands;
    }
    public UnityEngine.Sprite GetSprite(string defname, string path)
    {
        // The path is used only on the first call for a name; a later call with the same name and
        // a different path still returns the cached sprite.
        if (!plantSprite.ContainsKey(defname))
        {
            plantSprite.Add(defname, UnityEngine.Resources.Load(path, typeof(UnityEngine.Sprite)) as UnityEngine.Sprite);
        }
        return plantSprite[defname];
    }

    /// <summary>
    /// Ids 1 to 9 append a fixed resource name to the folder. Id 10 and any other id return the
    /// bare path TinyFarm/Sprite/.
    /// </summary>
    public string GetPlantSpritePath(int defid)
    {
        string path = "TinyFarm/Sprite/";
        switch (defid)
        {
            case 1:
                path += "小麦";
                break;
            case 2:
                path += "大白菜";
                break;
            case 3:
                path += "茄子";
                break;
            case 4:
                path += "西红柿";
                break;
            case 5:
                path += "洋葱";
                break;
            case 6:
                path += "小鸡";
                break;
            case 7:
                path += "奶牛";
                break;
            case 8:
                path += "小龙虾";
                break;
            case 9:
                path += "珍珠扇贝";
                break;
            case 10:
                break;
            default:
                break;
        }
        return path;
    }
}
