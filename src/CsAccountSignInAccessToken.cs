/// <summary>
/// Carries only an access token string on top of BasedProtoMsg.
/// </summary>
public class CsAccountSignInAccessToken : BasedProtoMsg {
    public string accessToken { get; set; }

}
