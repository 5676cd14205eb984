using strange.extensions.context.impl;
using Zalrevik;

/// <summary>
/// Binds the network parts: the message dispatcher, the opcode mapping, and GameHttpService as the
/// message channel, pointed at the env's game.service-url.
/// </summary>
public class NetworkCfg
{
    public void DoContextConfig(MVCSContext context)
    {
        var injectionBinder = context.injectionBinder;
        injectionBinder.Bind<IMessageDispatcher>().To<MessageDispatcher>().ToSingleton();
        injectionBinder.Bind<TwoWayMessageMapping>().ToSingleton();

        // One GameHttpService serves as both the channel and the HTTP service. It also sends the
        // bare MessageObj that BasedMessageSender.SendType makes.
        injectionBinder.Bind<GameHttpService>().ToSingleton();
        var httpService = injectionBinder.GetInstance<GameHttpService>();
        httpService.serviceUrl = injectionBinder.GetInstance<IEnvironment>().GetProperty("game.service-url");
        injectionBinder.Bind<IMessageChannel>().ToValue(httpService);
        injectionBinder.Bind<IGameHttpService>().ToValue(httpService);
    }
}
