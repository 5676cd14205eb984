/// <summary>
/// Carries only an integer resultCode on top of BasedProtoMsg.
/// </summary>
public class ScAccountConnectSocial : BasedProtoMsg {
    public int resultCode { get; set; }

}
