using RedGift;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;

namespace RedArena
{
    /// <summary>
    /// The arena's client side: sends the info and attack requests, keeps the last attack result
    /// for the result view, and turns a new won attack among the defense records into a
    /// DefenseRecordNotice. OnTick asks for the info once signed in, so attacks by others are
    /// noticed.
    /// </summary>
    public class ArenaManager
    {
        [Inject(ContextKeys.CONTEXT_DISPATCHER)]
        public IEventDispatcher dispatcher { get; set; }

        [Inject]
        public IMessageChannel messageChannel { get; set; }

        [Inject]
        public RedGiftManager redGiftManager { get; set; }

        [Inject]
        public ArenaDataStore arenaDataStore { get; set; }

        /// <summary>
        /// The last attack's record; null until an attack has been answered.
        /// </summary>
        public ArenaMemberInfo lastAttackResult { get; private set; }

        [PostConstruct]
        public void Initialize()
        {
            dispatcher.AddListener(ArenaEventType.ArenaInfoReq, OnArenaInfoReq);
            dispatcher.AddListener(ArenaEventType.AttackReq, OnAttackReq);
            dispatcher.AddListener(ArenaEventType.ArenaInfo, OnArenaInfo);
            dispatcher.AddListener(ArenaEventType.AttackResult, OnAttackResult);
        }

        public void OnTick()
        {
            if (redGiftManager.IsSignIn())
            {
                OnArenaInfoReq();
            }
        }

        private void OnArenaInfoReq()
        {
            messageChannel.SendMessage(new CsArenaGetInfo());
        }

        /// <summary>
        /// The payload is {recordType, id}: 0 and a target's user id, or 1 and a defense record's id.
        /// </summary>
        private void OnAttackReq(IEvent payload)
        {
            var data = (object[]) payload.data;
            Debug.LogFormat("[RedArena] AttackReq {0} {1}", data[0], data[1]);
            var req = new CsArenaAttack();
            req.recordType = (int) data[0];
            req.targetId = (int) data[1];
            messageChannel.SendMessage(req);
        }

        /// <summary>
        /// The records come newest first: the first won one newer than the last looked at is
        /// noticed, then all of them count as looked at.
        /// </summary>
        private void OnArenaInfo(IEvent payload)
        {
            var info = (ArenaInfo) payload.data;
            if (info.defenseRecords.Count == 0)
            {
                return;
            }

            foreach (var record in info.defenseRecords)
            {
                if (record.source.id <= arenaDataStore.noticedDefenseRecordId)
                {
                    break;
                }

                if (record.source.state == 1)
                {
                    dispatcher.Dispatch(ArenaEventType.DefenseRecordNotice, record);
                    break;
                }
            }

            arenaDataStore.noticedDefenseRecordId = info.defenseRecords[0].source.id;
        }

        private void OnAttackResult(IEvent payload)
        {
            lastAttackResult = (ArenaMemberInfo) payload.data;
        }
    }
}
