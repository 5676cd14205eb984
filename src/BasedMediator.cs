/*
 * Gives any EventMediator subclass public access to its own dispatcher, and passes named views to
 * the injected ViewRegistry.
 */
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;

public class BasedMediator : EventMediator
{
	public IEventDispatcher contextDispatcher { get { return dispatcher; } }

    [Inject]
    public ViewRegistry viewRegistry { get; set; }

    /// <summary>
    /// This needs viewRegistry to be injected first, since the call goes straight through to it.
    /// </summary>
    protected void AddView(object name, strange.extensions.mediation.impl.View view)
    {
        viewRegistry.AddView(name, view);
    }
}
