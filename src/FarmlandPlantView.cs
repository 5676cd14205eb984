using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.context.api;
using strange.extensions.mediation.impl;

/// <summary>
/// Plot view that can fill in its own placeholder farmland from inspector values when no server
/// data exists yet.
/// </summary>
public class FarmlandPlantView : PlantView
{
    public double GrowingTime;

    /// <summary>
    /// Placeholder data. stateCode is left at its default of 0, and the remaining times are 0.
    /// </summary>
    public void getPlantInfo()
    {
        Farmland farmland1 = new Farmland();
        farmland1.name = "testPlant_" + GrowingTime;
        farmland1.totalTimeCost = GrowingTime;
        farmland1.cost = 50;
        farmland1.unlockRequirement = 2000;
        farmland1.Proceed.coin = 99;
        farmland1.id = farmlandDefId;
        farmland = farmland1;
    }
}
