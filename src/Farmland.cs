/*
 * Client-side record of one farmland plot, filled from server messages. It holds costs, countdowns
 * in seconds and a state code that is compared against FarmlandState values.
 */
using System;
using strange.extensions.dispatcher.eventdispatcher.api;

public class Farmland
{
    public class Plant_Proceeds
    {
        public int coin { get; set; }
        public System.Object obj { get; set; }
    }

    public Plant_Proceeds Proceed = new Plant_Proceeds();
    public string plantImagePath { get; set; }

    public string name { get; set; }
    public int id { get; set; }
    public int cost { get; set; }
    public double totalTimeCost { get; set; }
    public int unlockRequirement { get; set; }
    public double remainingTimeCost { get; set; }
    public float remainingStateTime { get; set; }
    public int stateCode { get; set; }

    /// <summary>
    /// Only the two working states count, and PlantView advances its countdowns only while this is
    /// true.
    /// </summary>
    public bool isWorking { get { return stateCode == (int)FarmlandState.HEALTHY_WORKING || stateCode == (int)FarmlandState.WEAK_WORKING; } }
}
