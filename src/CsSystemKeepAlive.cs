/// <summary>
/// Carries client and ping times in milliseconds, both held as strings.
/// </summary>
public class CsSystemKeepAlive : BasedProtoMsg {
    public string clientTimeMillis { get; set; }
    public string pingTimeMillis { get; set; }
}
