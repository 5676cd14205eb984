using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.dispatcher.eventdispatcher.impl;
using strange.extensions.mediation.impl;

namespace RedArena
{
    /// <summary>
    /// Base of the arena's sub-views: opened and closed by ArenaMediator, which reaches them through
    /// ArenaView. A view is injected when it first wakes, which may come after its Init: Init
    /// leaves contextDispatcher to the listeners it adds.
    /// </summary>
    public class ArenaBaseView : View
    {
        [Inject(ContextKeys.CONTEXT_DISPATCHER)]
        public IEventDispatcher contextDispatcher { get; set; }

        /// <summary>
        /// The view's own dispatcher, made on first use so the mediator can listen before the view
        /// wakes; it dispatches "ViewOpen" each time the view opens.
        /// </summary>
        public IEventDispatcher eventDispatcher
        {
            get { return _eventDispatcher ?? (_eventDispatcher = new EventDispatcher()); }
        }

        private IEventDispatcher _eventDispatcher;

        public void Open()
        {
            gameObject.SetActive(true);
            eventDispatcher.Dispatch("ViewOpen");
        }

        public void Close()
        {
            gameObject.SetActive(false);
        }
    }
}
