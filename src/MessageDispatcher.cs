/*
 * EventDispatcher exposed as IMessageDispatcher; the HTTP services dispatch received messages on
 * it by opcode.
 */
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.dispatcher.eventdispatcher.impl;

public class MessageDispatcher : EventDispatcher, IMessageDispatcher
{
}
