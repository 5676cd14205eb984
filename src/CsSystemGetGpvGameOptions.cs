/// <summary>
/// Carries gameId, runtime platform and version name strings on top of BasedProtoMsg.
/// </summary>
public class CsSystemGetGpvGameOptions : BasedProtoMsg {
    public string gameId { get; set; }
    public string runtimePlatform { get; set; }
    public string versionName { get; set; }

}
