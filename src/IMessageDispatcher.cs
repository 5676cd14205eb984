using strange.extensions.dispatcher.eventdispatcher.api;

/// <summary>
/// The dispatcher for server messages, keyed by opcode string, kept apart from the context
/// dispatcher.
/// </summary>
public interface IMessageDispatcher : IEventDispatcher
{
}
