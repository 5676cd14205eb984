/*
 * Drives the four lottery panels held by LotteryView. OnRegister initializes them, collects them
 * in _allViews, closes them all, and then listens on the context dispatcher. OpenView opens the
 * requested panel and closes the other active ones. Opening home or history also dispatches
 * requests for data, and the answering events land in the handlers here, which push the data into
 * the home and history views.
 */
using System.Collections.Generic;
using UnityEngine;

using strange.extensions.mediation.impl;

using Zalrevik;

namespace RedLottery
{
    public class LotteryMediator : EventMediator
    {
        [Inject]
        public LotteryView lotteryView { get; set; }

        // 不要使用 DI, 红包界面需要朝拜抽奖界面, 而不是反之!!!
        public RedGift.RedGiftView redGiftView { get; set; }

        /// <summary>
        /// Filled once in OnRegister. OpenView and CloseView switch only among the panels listed
        /// here.
        /// </summary>
        private List<LotteryBaseView> _allViews = new List<LotteryBaseView>();

        public override void OnRegister()
        {
            lotteryView.Init();
            lotteryView.welcomeView.Init();
            lotteryView.homeView.Init();
            lotteryView.historyView.Init();
            lotteryView.ruleView.Init();

            _allViews.Add(lotteryView.welcomeView);
            _allViews.Add(lotteryView.homeView);
            _allViews.Add(lotteryView.historyView);
            _allViews.Add(lotteryView.ruleView);

            lotteryView.homeView.eventDispatcher.AddListener("ViewOpen", () =>
            {
            });

            // Runs after _allViews is filled. With no excluded view, it closes every active panel.
            CloseView();

            dispatcher.AddListener(LotteryEventType.WelcomeOpenReq, () =>
            {
                Debug.LogFormat("[RedLottery] OnWelcomeOpenReq.");

                // The red gift view is found in the scene on the first welcome request and kept
                // afterwards. The welcome panel opens only while none of that view's panels is
                // active.
                if (redGiftView == null)
                {
                    redGiftView = FindObjectOfType<RedGift.RedGiftView>();
                }

                if (!redGiftView.ReturnAnyViewGameObjectActive())
                {
                    OpenView(lotteryView.welcomeView);
                }
            });

            dispatcher.AddListener(LotteryEventType.HomeOpenReq, OnHomeOpenReq);

            dispatcher.AddListener(LotteryEventType.HistoryOpenReq, () =>
            {
                Debug.LogFormat("[RedLottery] OnHistoryOpenReq.");

                OpenView(lotteryView.historyView);
                dispatcher.Dispatch(LotteryEventType.WinningUserListReq);
                dispatcher.Dispatch(LotteryEventType.UserQuestResultListReq);
            });

            dispatcher.AddListener(LotteryEventType.RuleOpenReq, () =>
            {
                Debug.LogFormat("[RedLottery] RuleOpenReq.");

                OpenView(lotteryView.ruleView);
            });

            dispatcher.AddListener(LotteryEventType.UserQuestList, OnUserQuestList);

            dispatcher.AddListener(LotteryEventType.UserQuestChanged, OnUserQuestChanged);

            dispatcher.AddListener(LotteryEventType.UserQuestResultList, OnUserQuestResultList);

            dispatcher.AddListener(LotteryEventType.WinningUserList, OnWinningUserList);

            dispatcher.AddListener(LotteryEventType.SpiUserId, OnSpiUserId);
        }

        private void OnSpiUserId(strange.extensions.dispatcher.eventdispatcher.api.IEvent payload)
        {
            Debug.LogFormat("[RedLottery] OnSpiUserId.");

            // The payload is converted to an int and written as lowercase hex. For example, 255
            // becomes "ff". This matches the hex form that NoticeBasedView uses for winner ids.
            string userId = System.Convert.ToString(ConvertUtils.ConvertTo<int>(payload.data), 16);
            lotteryView.homeView.meUserId = userId;
            lotteryView.historyView.meUserId = userId;
        }

        private void OnUserQuestList(strange.extensions.dispatcher.eventdispatcher.api.IEvent evt)
        {
            IList<UserQuest> userQuests = (IList<UserQuest>)evt.data;

            lotteryView.homeView.userQuests = userQuests;
        }

        private void OnUserQuestChanged(strange.extensions.dispatcher.eventdispatcher.api.IEvent payload)
        {
            UserQuest userQuest = (UserQuest)payload.data;

            lotteryView.homeView.UpdateUserQuest(userQuest);
        }

        private void OnUserQuestResultList(strange.extensions.dispatcher.eventdispatcher.api.IEvent evt)
        {
            IList<UserQuest> userQuests = (IList<UserQuest>)evt.data;

            lotteryView.historyView.SetHistoryItems(userQuests);
        }

        private void OnWinningUserList(strange.extensions.dispatcher.eventdispatcher.api.IEvent evt)
        {
            IList<WinningUser> winningUsers = (IList<WinningUser>)evt.data;

            lotteryView.homeView.winningUsers = winningUsers;
            lotteryView.historyView.winningUsers = winningUsers;
        }

        /// <summary>
        /// After showing the home panel, it requests the quest list, the winning users and the user
        /// id. Their replies come back through OnUserQuestList, OnWinningUserList and OnSpiUserId.
        /// </summary>
        private void OnHomeOpenReq()
        {
            Debug.LogFormat("[RedLottery] OnHomeOpenReq.");

            OpenView(lotteryView.homeView);

            dispatcher.Dispatch(LotteryEventType.UserQuestListReq);
            dispatcher.Dispatch(LotteryEventType.WinningUserListReq);
            dispatcher.Dispatch(LotteryEventType.SpiUserIdRequest);
        }

        private void OpenView(LotteryBaseView targetView)
        {
            targetView.Open();
            CloseView(targetView);
        }

        /// <summary>
        /// Closes each listed panel that is active in the hierarchy, except excludeView. The
        /// comparison is by object identity. The null check uses Unity's object test, so destroyed
        /// panels are skipped.
        /// </summary>
        private void CloseView(Component excludeView = null)
        {
            foreach (LotteryBaseView childView in _allViews)
            {
                if (childView != excludeView && childView != null && childView.gameObject.activeInHierarchy)
                {
                    childView.Close();
                }
            }
        }
    }
}
