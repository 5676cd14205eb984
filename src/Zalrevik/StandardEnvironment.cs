namespace Zalrevik
{
    /// <summary>
    /// The environment in use: it starts with no sources, and Env adds the config sections.
    /// </summary>
    public class StandardEnvironment : AbstractEnvironment
    {
    }
}
