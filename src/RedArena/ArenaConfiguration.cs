using strange.extensions.context.impl;
using UnityEngine;

namespace RedArena
{
    /// <summary>
    /// Sets the arena up in a context that RedGiftConfiguration has set up first (the network, the
    /// opcode mapping, RedGiftManager): the arena's opcodes, its manager and data, ArenaView's
    /// mediator, and the reply handler that CommandSetup starts.
    /// </summary>
    public class ArenaConfiguration
    {
        public const string arena_getInfo = "arena_getInfo";
        public const string arena_attack = "arena_attack";

        public void DoContextConfig(MVCSContext context)
        {
            var injectionBinder = context.injectionBinder;

            var mapping = injectionBinder.GetInstance<TwoWayMessageMapping>();
            mapping.AddMapping(arena_getInfo, typeof(CsArenaGetInfo), typeof(ScArenaGetInfo));
            mapping.AddMapping(arena_attack, typeof(CsArenaAttack), typeof(ScArenaAttack));

            injectionBinder.Bind<ArenaDataStore>().ToSingleton();
            injectionBinder.Bind<ArenaManager>().ToSingleton();
            // Made now, so its listeners are in place before anything is dispatched.
            injectionBinder.GetInstance<ArenaManager>();

            context.mediationBinder.Bind<ArenaView>().To<ArenaMediator>();

            context.commandBinder.Bind(ArenaEventType.CommandSetup).To<ArenaMessageHandler>().Once();
            Debug.Log("[RedArena] ArenaConfiguration done.");
        }
    }
}
