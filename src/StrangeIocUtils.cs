using strange.extensions.context.api;
using strange.extensions.context.impl;
using strange.extensions.dispatcher.eventdispatcher.api;

/// <summary>
/// Reaches the first context's bindings from code that is not injected itself.
/// </summary>
public class StrangeIocUtils
{
    public static T GetInstance<T>()
    {
        return MVCSContext.firstContext.injectionBinder.GetInstance<T>();
    }

    public static IEventDispatcher GetContextDispatcher()
    {
        return MVCSContext.firstContext.injectionBinder.GetInstance<IEventDispatcher>(ContextKeys.CONTEXT_DISPATCHER);
    }
}
