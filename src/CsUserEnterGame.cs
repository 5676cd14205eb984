/// <summary>
/// Empty class with no fields; ScUserEnterGame is equally empty.
/// </summary>
public class CsUserEnterGame {
}
