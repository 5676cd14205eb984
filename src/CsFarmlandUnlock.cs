/// <summary>
/// Holds a single integer farmlandDefId and nothing else.
/// </summary>
public class CsFarmlandUnlock {
     public int farmlandDefId { get; set; }

}
