/// <summary>
/// Names the config profiles (sections of Config/AppMulti.json) to activate, lowest priority first:
/// the stage (Development or Production), then the build type, then the channel.
/// </summary>
public class EnvCfg
{
    public static string[] GetProfiles(bool production, AppChannelType channelType, AppBuildType buildType)
    {
        return new[]
        {
            production ? "Production" : "Development",
            buildType.ToString(),
            channelType.ToString()
        };
    }
}
