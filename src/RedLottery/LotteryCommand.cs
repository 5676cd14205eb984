using System;
using System.Collections.Generic;
using UnityEngine;

using strange.extensions.command.impl;

using Zalrevik;

namespace RedLottery
{
    /// <summary>
    /// The lottery's rules. Every round of RoundDefRepository runs each day between its begin and
    /// end times; the player has one user quest per round and day, kept in
    /// UserQuestResultRepository. Each red packet received while a round runs adds to that
    /// round's progress, and once the progress reaches the round's requirement the player may
    /// join its draw. A round is drawn when it ends: its winners are the tickers' names.
    /// </summary>
    public class LotteryCommand : EventCommand
    {
        [Inject]
        public RoundDefRepository roundDefRepository { get; set; }

        [Inject]
        public UserQuestResultRepository userQuestResultRepository { get; set; }

        public override void Execute()
        {
            switch ((LotteryEventType) evt.type)
            {
                case LotteryEventType.CommandSetup:
                    Debug.LogFormat("[RedLottery] CommandSetup: {0} user quests today.", TodayUserQuests().Count);
                    break;
                case LotteryEventType.UserQuestListReq:
                    dispatcher.Dispatch(LotteryEventType.UserQuestList, TodayUserQuests());
                    break;
                case LotteryEventType.SpiRedGiftRewardReceived:
                    OnRedGiftRewardReceived();
                    break;
                case LotteryEventType.UserQuestJoinReq:
                    OnJoinReq();
                    break;
                case LotteryEventType.UserQuestResultListReq:
                    dispatcher.Dispatch(LotteryEventType.UserQuestResultList, FinishedUserQuests());
                    break;
                case LotteryEventType.WinningUserListReq:
                    dispatcher.Dispatch(LotteryEventType.WinningUserList, WinningUsers());
                    break;
            }
        }

        /// <summary>
        /// Today's user quests in round order; a round without one gets a new one, kept at once.
        /// </summary>
        private List<UserQuest> TodayUserQuests()
        {
            DateTime today = DateTime.Today;
            List<RoundDef> roundDefs = new List<RoundDef>(roundDefRepository.FindAll());
            roundDefs.Sort((a, b) => a.id.CompareTo(b.id));

            List<UserQuest> userQuests = new List<UserQuest>();
            foreach (RoundDef roundDef in roundDefs)
            {
                UserQuest userQuest = userQuestResultRepository.FindById(UserQuest.GenerateId(today, roundDef.id));
                if (userQuest == null)
                {
                    userQuest = new UserQuest();
                    userQuest.id = UserQuest.GenerateId(today, roundDef.id);
                    userQuest.roundDef = roundDef;
                    userQuest.questDate = today;
                    userQuest.questBeginTime = DateUtils.AddTimePart(today, roundDef.beginTimePart, "HH:mm");
                    userQuest.questEndTime = DateUtils.AddTimePart(today, roundDef.endTimePart, "HH:mm");
                    userQuestResultRepository.Save(userQuest);
                }

                userQuests.Add(userQuest);
            }

            return userQuests;
        }

        private UserQuest RunningUserQuest()
        {
            return TodayUserQuests().Find(userQuest => userQuest.questState == QuestState.Running);
        }

        private void OnRedGiftRewardReceived()
        {
            UserQuest userQuest = RunningUserQuest();
            if (userQuest == null)
            {
                Debug.LogFormat("[RedLottery] No round is running, the red packet counts for none.");
                return;
            }

            userQuest.progress++;
            userQuestResultRepository.Save(userQuest);
            dispatcher.Dispatch(LotteryEventType.UserQuestChanged, userQuest);
        }

        private void OnJoinReq()
        {
            UserQuest userQuest = RunningUserQuest();
            if (userQuest == null || userQuest.IsJoined || !userQuest.IsProgressFinished)
            {
                Debug.LogFormat("[RedLottery] Join refused: no running round whose progress is met.");
                return;
            }

            userQuest.joinState = 1;
            userQuestResultRepository.Save(userQuest);
            dispatcher.Dispatch(LotteryEventType.UserQuestChanged, userQuest);
        }

        /// <summary>
        /// The kept user quests whose rounds have ended, latest first.
        /// </summary>
        private List<UserQuest> FinishedUserQuests()
        {
            List<UserQuest> userQuests = new List<UserQuest>(userQuestResultRepository.FindAll(
                userQuest => userQuest.questState == QuestState.Finished));
            userQuests.Sort((a, b) => b.questBeginTime.CompareTo(a.questBeginTime));
            return userQuests;
        }

        /// <summary>
        /// The winners of every ended round the player has a user quest for, latest first. The
        /// draw is seeded by the round and day, so a round always has the same winners.
        /// </summary>
        private List<WinningUser> WinningUsers()
        {
            List<WinningUser> winningUsers = new List<WinningUser>();
            foreach (UserQuest userQuest in FinishedUserQuests())
            {
                int seed = (int) (userQuest.questDate.Ticks / TimeSpan.TicksPerDay) * 100 + userQuest.roundDef.id;
                System.Random random = new System.Random(seed);
                for (int i = 0; i < userQuest.questRewardUserNumber; i++)
                {
                    WinningUser winningUser = new WinningUser();
                    winningUser.userId = random.Next(0x10000, 0x1000000);
                    winningUser.questRewardAmount = userQuest.questRewardAmount;
                    winningUsers.Add(winningUser);
                }
            }

            return winningUsers;
        }
    }
}
