/*
 * Plant view with a fallback. getPlantInfo builds a local Farmland from fixed test values and the
 * inspector's GrowingTime, keyed by the serialized definition id. The mediator uses it while the
 * view has no data yet.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.context.api;
using strange.extensions.mediation.impl;

public class FarmlandPlantView : PlantView
{
    public double GrowingTime;

    public void getPlantInfo()
    {
        Farmland placeholder = new Farmland();
        placeholder.name = "testPlant_" + GrowingTime;
        placeholder.totalTimeCost = GrowingTime;
        placeholder.cost = 50;
        placeholder.unlockRequirement = 2000;
        placeholder.Proceed.coin = 99;
        placeholder.id = farmlandDefId;
        farmland = placeholder;
    }
}
