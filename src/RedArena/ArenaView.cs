/*
 * Holds the inspector-assigned references to the arena's five sub-views and exposes them
 * read-only, so the mediator that receives this view by injection can initialize, open and close
 * each one.
 */
using Zalrevik.Mui;
using UnityEngine;

namespace RedArena
{
    public class ArenaView : strange.extensions.mediation.impl.View
    {
        /// <summary>
        /// Assigned in the inspector; a missing reference makes the mediator's Init call on it
        /// throw at registration.
        /// </summary>
        [SerializeField]
        private ArenaHomeView _homeView;
        
        [SerializeField]
        private AttackHistoryView _attackHistoryView;
        
        [SerializeField]
        private DefenseNoticeView _defenseNoticeView;
        
        [SerializeField]
        private BattleResultView _battleResultView;
        
        [SerializeField]
        private GuessingGameView _guessingGameView;
        
        public ArenaHomeView homeView
        {
            get { return _homeView; }
        }

        public AttackHistoryView attackHistoryView
        {
            get { return _attackHistoryView; }
        }

        public DefenseNoticeView defenseNoticeView
        {
            get { return _defenseNoticeView; }
        }

        public BattleResultView battleResultView
        {
            get { return _battleResultView; }
        }

        public GuessingGameView guessingGameView
        {
            get { return _guessingGameView; }
        }
    }
}
