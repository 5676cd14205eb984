/// <summary>
/// Sends messages to the server: a ready MessageObj, or a payload whose opcode the client-to-server
/// mapping knows.
/// </summary>
public interface IMessageChannel
{
    void SendMessage(object messageOrPayload);
}
