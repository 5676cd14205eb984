/// <summary>
/// Public fields pairing an id with a number, shaped like PsBackpackItem.
/// </summary>
public class PsGenericProp {
    public int id;
	public int number;

}
