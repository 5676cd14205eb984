/// <summary>
/// Has the same appVersion and optionId as CsSystemOptionValue, plus a value string.
/// </summary>
public class ScSystemOptionValue : BasedProtoMsg {
    public string appVersion { get; set; }
    public string optionId { get; set; }
    public string value { get; set; }

}
