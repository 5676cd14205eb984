using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.dispatcher.eventdispatcher.impl;
using strange.extensions.mediation.impl;

namespace RedLottery
{
    /// <summary>
    /// A lottery page that LotteryMediator opens and closes.
    /// </summary>
    public class LotteryBaseView : View
    {
        private readonly IEventDispatcher _eventDispatcher = new EventDispatcher();

        /// <summary>
        /// The page's own dispatcher: "ViewOpen" goes out on it each time the page opens. It is
        /// made with the page, so the mediator can listen before the page first wakes.
        /// </summary>
        public IEventDispatcher eventDispatcher
        {
            get { return _eventDispatcher; }
        }

        [Inject(ContextKeys.CONTEXT_DISPATCHER)]
        public IEventDispatcher contextDispatcher { get; set; }

        public void Open()
        {
            gameObject.SetActive(true);
            eventDispatcher.Dispatch("ViewOpen");
            OnOpen();
        }

        public void Close()
        {
            gameObject.SetActive(false);
        }

        protected virtual void OnOpen()
        {
        }
    }
}
