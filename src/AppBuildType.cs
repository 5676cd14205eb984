/// <summary>
/// The kind of build; its name is also a config profile.
/// </summary>
public enum AppBuildType
{
    debug
}
