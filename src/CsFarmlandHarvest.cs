/// <summary>
/// Carries one farmland definition id, the only field in this class.
/// </summary>
public class CsFarmlandHarvest {
     public int farmlandDefId { get; set; }

}
