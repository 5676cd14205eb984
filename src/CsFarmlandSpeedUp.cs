/// <summary>
/// Pairs a farmland definition id with a priceType, matching CsFarmlandPlant's fields.
/// </summary>
public class CsFarmlandSpeedUp {
     public int farmlandDefId { get; set; }
     public int priceType { get; set; }

}
