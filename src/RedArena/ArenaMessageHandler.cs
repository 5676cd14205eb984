using strange.extensions.command.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;

namespace RedArena
{
    /// <summary>
    /// Turns the server's replies to the arena messages into ArenaEventType events on the context
    /// dispatcher. Runs on CommandSetup.
    /// </summary>
    public class ArenaMessageHandler : EventCommand
    {
        [Inject]
        public IMessageDispatcher messageDispatcher { get; set; }

        public override void Execute()
        {
            // Retained, so the listeners stay for the life of the context.
            Retain();
            messageDispatcher.AddListener(ArenaConfiguration.arena_getInfo, arena_getInfo);
            messageDispatcher.AddListener(ArenaConfiguration.arena_attack, arena_attack);
            Debug.Log("[RedArena] ArenaMessageHandler Initialized.");
        }

        private void arena_getInfo(IEvent e)
        {
            dispatcher.Dispatch(ArenaEventType.ArenaInfo, new ArenaInfo((ScArenaGetInfo) e.data));
        }

        private void arena_attack(IEvent e)
        {
            dispatcher.Dispatch(ArenaEventType.AttackResult, new ArenaMemberInfo(((ScArenaAttack) e.data).record));
        }
    }
}
