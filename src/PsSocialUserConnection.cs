/// <summary>
/// One linked social account: provider ids, display name and image URL.
/// </summary>
public class PsSocialUserConnection : BasedProtoMsg {
    public string providerId { get; set; }
    public string providerUserId { get; set; }
    public string displayName { get; set; }
    public string imageUrl { get; set; }

}
