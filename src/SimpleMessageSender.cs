/*
 * Forwards messages to whichever IMessageChannel is injected; SendType sends a MessageObj with
 * only a type and an empty object as data. GameHttpService sends such a MessageObj as it is,
 * whereas GameHttpService2 looks up an opcode for the MessageObj type itself.
 */
using strange.extensions.context.api;
using strange.extensions.dispatcher.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.dispatcher.eventdispatcher.impl;

public class BasedMessageSender
{
    [Inject]
    public IMessageChannel messageChannel { get; set; }

    public void SendMessage(object messageOrPayload)
    {
        messageChannel.SendMessage(messageOrPayload);
    }

    public void SendType(string type)
    {
        MessageObj message = new MessageObj();
        message.type = type;
        message.data = new object();

        SendMessage(message);
    }
}

public class SimpleMessageSender : BasedMessageSender
{
}
