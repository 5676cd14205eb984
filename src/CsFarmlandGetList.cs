/// <summary>
/// Declares no members and derives only from object, so it carries nothing.
/// </summary>
public class CsFarmlandGetList {
}
