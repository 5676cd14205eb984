/*
 * Sets up the dependency-injection context for the arena screen. It registers the JSON importers
 * and obtains the shared configuration environment, building it if needed. It binds a no-op ads
 * service, then applies the RedGift and arena configurations, and dispatches the setup command
 * once every binding is in place.
 */
using LitJson;
using RedGift;
using Zalrevik;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.injector.api;
using UnityEngine;

namespace RedArena
{
    public class ArenaExampleContext : MVCSContext
    {
        public ArenaExampleContext(MonoBehaviour view) : base(view)
        {
        }

        protected override void mapBindings()
        {
            base.mapBindings();

            LitJsonUtils.RegisterCustomImporter();
            IEnvironment env = Env.sharedInstance;
            injectionBinder.Bind<IEnvironment>().ToValue(env);

            injectionBinder.Bind<AdsServiceLike>().To<NoopAdsService>().ToSingleton();
            // Resolving right after binding creates the singleton now rather than on its first
            // injection.
            injectionBinder.GetInstance<AdsServiceLike>();

            new RedGiftConfiguration().DoContextConfig(this);
            new ArenaConfiguration().DoContextConfig(this);


            injectionBinder.GetInstance<IEventDispatcher>(ContextKeys.CONTEXT_DISPATCHER).AddListener(ArenaEventType.SpiNotice,
                (IEvent e) =>
                {
                    Debug.Log("ArenaEventType.SpiNotice" + e.data);
                });
        }
        protected override void postBindings()
        {
            base.postBindings();

            // Dispatched in postBindings so the setup command runs only after mapBindings has
            // finished every binding.
            dispatcher.Dispatch(ArenaEventType.CommandSetup);
        }
    }
}
