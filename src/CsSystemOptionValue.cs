/// <summary>
/// Carries appVersion and optionId; ScSystemOptionValue has the same two plus a value string.
/// </summary>
public class CsSystemOptionValue : BasedProtoMsg {
    public string appVersion { get; set; }
    public string optionId { get; set; }

}
