/// <summary>
/// Pairs a prop definition id with an integer value; ScUserNotifyPropertyUpdated lists these.
/// </summary>
public class PsUserNotifyPropertyItem {
     public int propDefId { get; set; }
     public int value { get; set; }

}
