/// <summary>
/// Carries an error code, message and raw message, all as strings.
/// </summary>
public class ScSystemError : BasedProtoMsg {
    public string code { get; set; }
    public string message { get; set; }
    public string rawMessage { get; set; }

}
