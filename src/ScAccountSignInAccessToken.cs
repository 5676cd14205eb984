/// <summary>
/// Carries a resultCode, an access token string and an integer user id.
/// </summary>
public class ScAccountSignInAccessToken : BasedProtoMsg {
    public int resultCode { get; set; }
    public string accessToken { get; set; }
    public int userId { get; set; }

}
