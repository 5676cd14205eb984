using strange.extensions.context.api;
using strange.extensions.context.impl;
using UnityEngine;
using Zalrevik;

namespace RedGift
{
    /// <summary>
    /// Sets the red-gift module up in a context that has bound IEnvironment: the network and its
    /// opcodes, the module's managers and senders, RedGiftView's mediator, and the commands that
    /// start it when the context starts.
    /// </summary>
    public class RedGiftConfiguration
    {
        public void DoContextConfig(MVCSContext context)
        {
            var injectionBinder = context.injectionBinder;
            var env = injectionBinder.GetInstance<IEnvironment>();

            new NetworkCfg().DoContextConfig(context);
            new MessageCfg().DoContextConfig(context);

            var redGiftProperties = new RedGiftProperties();
            redGiftProperties.runtimePlatform = Application.platform.ToString();
            redGiftProperties.versionName = Application.version;
            injectionBinder.Bind<RedGiftProperties>().ToValue(redGiftProperties);

            // SdkManager reports the opened packets.
            injectionBinder.Bind<AppProperties>().ToValue(new AppPropertiesCfg().CreateAppProperties(env));
            injectionBinder.Bind<TinyFarm.System.SystemMessageSender>().ToSingleton();
            injectionBinder.Bind<SdkManager>().ToSingleton();

            injectionBinder.Bind<Ball2kMessageSender>().ToSingleton();
            injectionBinder.Bind<RedGiftManager>().ToSingleton();
            // Made now, so its listeners are in place before anything is dispatched.
            injectionBinder.GetInstance<RedGiftManager>();
            injectionBinder.Bind<RedGiftWechatManager>().ToSingleton();

            context.mediationBinder.Bind<RedGiftView>().To<RedGiftMediator>();

            context.commandBinder.Bind(ContextEvent.START).To<RedGiftMessageHandler>().To<RedGiftCommand>().Once();
        }
    }
}
