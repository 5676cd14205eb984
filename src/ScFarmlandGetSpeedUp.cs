/// <summary>
/// Wraps one PsFarmlandGetSpeedUp holding the two remaining counters.
/// </summary>
public class ScFarmlandGetSpeedUp {
     public PsFarmlandGetSpeedUp speedUpInfo { get; set; }

}
