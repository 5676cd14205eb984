/// <summary>
/// Empty class with no fields, and no base class besides object.
/// </summary>
public class CsBackpackGetItemList {
}
