/// <summary>
/// Carries provider ids plus runtime platform, package name, version name and an integer hbType.
/// </summary>
public class CsAccountSignInSocial : BasedProtoMsg {
    public string providerId { get; set; }
    public string providerUserId { get; set; }
    public string runtimePlatform { get; set; }
    public string packageName { get; set; }
    public string versionName { get; set; }
    public int hbType { get; set; }

}
