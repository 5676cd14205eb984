/*
 * Holds the four lottery panels, assigned in the inspector. Init fills in missing references by
 * searching child objects. ReturnAnyViewGameObjectActive reports whether any panel is shown.
 */
using UnityEngine;

using strange.extensions.mediation.impl;

namespace RedLottery
{
    public class LotteryView : View
    {
        [SerializeField]
        private WelcomeView _welcomeView;
        public WelcomeView welcomeView
        {
            get { return _welcomeView; }
        }

        [SerializeField]
        private HomeView _homeView;
        public HomeView homeView
        {
            get { return _homeView; }
        }

        [SerializeField]
        private HistoryView _historyView;
        public HistoryView historyView
        {
            get { return _historyView; }
        }

        [SerializeField]
        private RuleView _ruleView;
        public RuleView ruleView
        {
            get { return _ruleView; }
        }

        /// <summary>
        /// The search passes true, so it also finds inactive children, where hidden panels sit.
        /// _historyView is not looked up here and comes only from its serialized field.
        /// </summary>
        public void Init()
        {
            if (_welcomeView == null)
            {
                _welcomeView = GetComponentInChildren<WelcomeView>(true);
            }

            if (_homeView == null)
            {
                _homeView = GetComponentInChildren<HomeView>(true);
            }

            if (_ruleView == null)
            {
                _ruleView = GetComponentInChildren<RuleView>(true);
            }
        }

        /// <summary>
        /// 是否有 任意View 处于激活状态
        /// </summary>
        public bool ReturnAnyViewGameObjectActive()
        {
            // Checks the panels in order and returns on the first active one. activeInHierarchy is
            // false whenever a parent object is inactive.
            if (welcomeView.gameObject.activeInHierarchy)
            {
                return true;
            }

            if (homeView.gameObject.activeInHierarchy)
            {
                return true;
            }

            if (historyView.gameObject.activeInHierarchy)
            {
                return true;
            }

            if (ruleView.gameObject.activeInHierarchy)
            {
                return true;
            }

            return false;
        }
    }
}
