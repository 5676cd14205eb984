/*
 * Drives the arena's five sub-views in response to context events. On registration it initializes
 * them all and hides any that are active. It opens the home, history, guessing-game,
 * defense-notice and battle-result views as requests and data arrive, and pushes arena data into
 * them. An attack result starts a guessing game whose outcome is fixed by the member's state. When
 * the game view reports its end, the battle result is shown from the manager's last attack result.
 * A repeating timer forwards a tick to the manager every ten seconds.
 */
using RedGift;
using RedLottery;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using System;
using System.Collections.Generic;
using Zalrevik;
using UnityEngine;

namespace RedArena
{
    public class ArenaMediator : EventMediator
    {
        private LotteryView lotteryView;
        private RedGiftView redGiftView;
        
        [Inject]
        public ArenaView arenaView { get; set; }

        [Inject]
        public ArenaManager arenaManager { get; set; }

        /// <summary>
        /// Each sub-view is initialized and recorded in _allViews before CloseView runs, so they
        /// all start hidden and later OpenView calls can close the rest.
        /// </summary>
        public override void OnRegister()
        {
            // Init
            arenaView.homeView.Init();
            arenaView.attackHistoryView.Init();
            arenaView.battleResultView.Init();
            arenaView.defenseNoticeView.Init();
            arenaView.guessingGameView.Init();

            // List all
            _allViews.Add(arenaView.homeView);
            _allViews.Add(arenaView.attackHistoryView);
            _allViews.Add(arenaView.battleResultView);
            _allViews.Add(arenaView.defenseNoticeView);
            _allViews.Add(arenaView.guessingGameView);

            arenaView.homeView.eventDispatcher.AddListener("ViewOpen", () =>
            {
            });

            CloseView();

            dispatcher.AddListener(ArenaEventType.HomeOpenReq, OnHomeOpenReq);
            dispatcher.AddListener(ArenaEventType.DefenseRecordOpenReq, OnDefenseRecordOpenReq);
            dispatcher.AddListener(ArenaEventType.HistoryOpenReq, OnHistoryOpenReq);
            dispatcher.AddListener(ArenaEventType.OpenGuessingGame, () =>
            {
                OpenView(arenaView.guessingGameView, false);
            });
            dispatcher.AddListener(ArenaEventType.ArenaInfo, OnArenaInfo);
            dispatcher.AddListener(ArenaEventType.DefenseRecordNotice, OnDefenseRecordNotice);
            dispatcher.AddListener(ArenaEventType.AttackResult, OnAttackResult);
            dispatcher.AddListener(ArenaEventType.GuessingGameEnd, OnGuessingGameEnd);
            dispatcher.AddListener(ArenaEventType.SetArenaScale, SetScale);
            dispatcher.AddListener(ArenaEventType.SetRevangeActive, SetRevangeActive);
            dispatcher.AddListener(ArenaEventType.SetDenfenseViewHide, HideDefenseNotice);
        }
     
        void Start()
        {
            // Calls OnTick immediately and then every 10 seconds while this behaviour is active;
            // the null-conditional call skips the tick if the manager has not been injected.
            InvokeRepeating("OnTick", 0, 10);
        }

        void OnTick()
        {
            arenaManager?.OnTick();
        }

        void OnHomeOpenReq()
        {
            Debug.LogFormat("[RedArena] OnHomeOpenReq.");
            OpenView(arenaView.homeView);
            // Asks for fresh arena data; the reply arrives as ArenaInfo and fills the home and
            // history views in OnArenaInfo.
            dispatcher.Dispatch(ArenaEventType.ArenaInfoReq);
        }

        void OnDefenseRecordOpenReq()
        {
            Debug.LogFormat("[RedArena] OnHomeOpenReq.");
            OpenView(arenaView.homeView);
            // Switches the freshly opened home view to its second stack page and to the enemy
            // toggle before the data request.
            arenaView.homeView.SetViewStackSelectedIndex(1);
            arenaView.homeView.SetToggleIsEnemyToggle();
            dispatcher.Dispatch(ArenaEventType.ArenaInfoReq);
        }

        void OnHistoryOpenReq()
        {
            Debug.LogFormat("[RedArena] OnHistoryOpenReq.");
            OpenView(arenaView.attackHistoryView);
        }

        void OnArenaInfo(IEvent payload)
        {
            Debug.LogFormat("[RedArena] OnArenaInfo.");
            // The payload must be an ArenaInfo; any other data type throws an InvalidCastException
            // here.
            var info = (ArenaInfo)payload.data;
            // home
            arenaView.homeView.SetTicketNumber(info.source.tickets);
            arenaView.homeView.SetAddTicketReady(info.addTicketReadyDate);
            arenaView.homeView.SetTargetUsers(info.targetUsers);
            arenaView.homeView.SetDefenseRecords(info.defenseRecords);

            arenaView.attackHistoryView.SetAttackRecords(info.attackRecords);
            arenaView.attackHistoryView.SetTotalAttacks(info.source.totalAttacks);
        }

        void OnDefenseRecordNotice(IEvent payload)
        {
            Debug.LogFormat("[RedArena] OnDefenseRecordNotice.");
            var member = (ArenaMemberInfo)payload.data;

            if (lotteryView == null)
            {
                lotteryView = UnityEngine.Object.FindObjectOfType<LotteryView>();
            }

            if (redGiftView == null)
            {
                redGiftView = UnityEngine.Object.FindObjectOfType<RedGiftView>();
            }

            OpenView(arenaView.defenseNoticeView, false);
            arenaView.defenseNoticeView.SetNotice(member.displayUsername, member.source.loss);
        }

        void OnAttackResult(IEvent payload)
        {
            Debug.LogFormat("[RedArena] OnAttackResult.");
            var member = (ArenaMemberInfo)payload.data;
            // A source state of 1 counts as a win; the guessing game then repeats until a non-draw
            // round, which always matches this result.
            var result = member.source.state == 1;
            // 开启 猜拳 界面
            OpenView(arenaView.guessingGameView, false);
            arenaView.guessingGameView.StartNewGame(result);
        }

        void OnGuessingGameEnd(IEvent payload)
        {
            // show result
            var lastAttackResult = arenaManager.lastAttackResult;
            // Without a stored attack result nothing is shown and no bag refresh is requested.
            if (lastAttackResult == null)
            {
                return;
            }

            OpenView(arenaView.battleResultView, false);
            arenaView.battleResultView.SetAmount(lastAttackResult.source.state, lastAttackResult.source.bonus);
            dispatcher.Dispatch(RedGiftEvents.BagInfoReq);
        }

        /// <summary>
        /// Overlay views pass closeOthers false so they open on top of whatever is visible;
        /// otherwise every other view is closed after the target opens.
        /// </summary>
        void OpenView(ArenaBaseView targetView, bool closeOthers = true)
        {
            targetView.Open();

            if (closeOthers)
            {
                CloseView(targetView);
            }
        }

        void CloseView(Component excludeView = null)
        {
            foreach (var view in _allViews)
            {
                // Only views that exist and are active in the hierarchy get Close, so hidden views
                // are not closed again.
                if (view != excludeView && view != null && view.gameObject.activeInHierarchy)
                {
                    view.Close();
                }
            }
        }

        /// <summary>
        /// Filled once in OnRegister, in the order the sub-views are initialized.
        /// </summary>
        private List<ArenaBaseView> _allViews = new List<ArenaBaseView>();

        public void SetScale(IEvent payload)
        {
            // The payload must be a boxed int; the same value goes to all three axes, so 2 doubles
            // the defense notice's size.
            int scale = (int)payload.data;
            arenaView.defenseNoticeView.transform.localScale = new UnityEngine.Vector3(scale, scale, scale);
        }
        public void SetRevangeActive()
        {
            arenaView.homeView.SetRevengeActive();
        }

        public void HideDefenseNotice()
        {
            // Does nothing when the notice is already hidden.
            if (arenaView.defenseNoticeView.gameObject.activeInHierarchy)
                arenaView.defenseNoticeView.Close();
        }
    }
}
