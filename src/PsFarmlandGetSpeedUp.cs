/// <summary>
/// Holds two integer counters, remainingSingleTimes and remainingAllTimes, and nothing else.
/// </summary>
public class PsFarmlandGetSpeedUp {
     public int remainingSingleTimes { get; set; }
     public int remainingAllTimes { get; set; }

}
