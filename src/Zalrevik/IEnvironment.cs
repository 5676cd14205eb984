namespace Zalrevik
{
    /// <summary>
    /// The application's configuration, read through its property sources.
    /// </summary>
    public interface IEnvironment : IPropertyResolver
    {
    }
}
