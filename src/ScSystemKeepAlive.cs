/// <summary>
/// Shares clientTimeMillis with CsSystemKeepAlive and adds a serverTime string.
/// </summary>
public class ScSystemKeepAlive : BasedProtoMsg {
    public string clientTimeMillis { get; set; }
    public string serverTime { get; set; }

}
