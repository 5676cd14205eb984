/// <summary>
/// Carries a farmland definition id together with an integer priceType.
/// </summary>
public class CsFarmlandPlant {
     public int farmlandDefId { get; set; }
     public int priceType { get; set; }

}
