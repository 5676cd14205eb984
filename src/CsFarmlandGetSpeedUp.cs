/// <summary>
/// Declares no members; an instance holds nothing beyond its type.
/// </summary>
public class CsFarmlandGetSpeedUp {
}
