/// <summary>
/// The channel the app is published on; its name is also a config profile.
/// </summary>
public enum AppChannelType
{
    demo
}
