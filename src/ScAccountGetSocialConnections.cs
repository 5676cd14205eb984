/// <summary>
/// Holds an array of PsSocialUserConnection entries, null until assigned.
/// </summary>
public class ScAccountGetSocialConnections : BasedProtoMsg {
    public PsSocialUserConnection[] connections { get; set; }

}
