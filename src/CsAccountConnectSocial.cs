/// <summary>
/// Carries a social account's provider ids, access and refresh tokens, union id, nickname and image
/// URL.
/// </summary>
public class CsAccountConnectSocial : BasedProtoMsg {
    public string providerId { get; set; }
    public string providerUserId { get; set; }
    public string accessToken { get; set; }
    public string refreshToken { get; set; }
    public string unionId { get; set; }
    public string nickname { get; set; }
    public string imageUrl { get; set; }

}
