/// <summary>
/// Public fields for a prop definition id and its count in number.
/// </summary>
public class PsBackpackItem {
    public int propDefId;
	public int number;

}
