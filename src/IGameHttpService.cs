/// <summary>
/// The HTTP service that talks to the game server at serviceUrl.
/// </summary>
public interface IGameHttpService
{
    string serviceUrl { get; set; }
}
