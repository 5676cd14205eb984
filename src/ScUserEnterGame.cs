/// <summary>
/// Declares no members, mirroring the empty CsUserEnterGame class.
/// </summary>
public class ScUserEnterGame {
}
