/// <summary>
/// Describes one farmland: its id, state code, coin prices to plant and unlock, and three integer
/// durations or countdowns.
/// </summary>
public class PsFarmland {
     public int farmlandDefId { get; set; }
     public int stateCode { get; set; }
     public int plantPriceCoin { get; set; }
     public int workDuration { get; set; }
     public int countDown { get; set; }
     public int stateCountDown { get; set; }
     public int unlockPriceCoin { get; set; }

}
