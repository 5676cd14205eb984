/// <summary>
/// Sends the user_enterGame message through the inherited SendType, passing only the message type.
/// </summary>
public class PlayerMessageSender : BasedMessageSender
{
    [Inject]
    public IMessageDispatcher messageDispatcher { get; set; }

    public void CsEnterGame()
    {
        SendType(FarmMessageType.user_enterGame);
    }
}
