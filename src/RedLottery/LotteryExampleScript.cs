/*
 * Keyboard test harness for the lottery screens. Each frame, KeyControl checks key presses. Some
 * keys dispatch lottery events through the context dispatcher cached in Start. Others read and
 * write the UserQuestResultRepository directly, either deleting today's quests or seeding a fixed
 * quest schedule. Because Update uses the cached dispatcher, Start must have run against an
 * already started context.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using strange.extensions.dispatcher.eventdispatcher.api;

using Zalrevik;

namespace RedLottery
{
    public class LotteryExampleScript : MonoBehaviour
    {
        private IEventDispatcher _dispatcher;

        // Start is called before the first frame update
        public void Start()
        {
            // Fetched once and reused by every key handler in KeyControl.
            _dispatcher = StrangeIocUtils.GetContextDispatcher();
        }

        // Update is called once per frame
        public void Update()
        {
            KeyControl();
        }

        /// <summary>
        /// Each key is tested on its own, so several keys pressed in the same frame all run, in the
        /// order written here.
        /// </summary>
        private void KeyControl()
        {
            // 打开欢迎界面
            if (Input.GetKeyDown(KeyCode.A))
            {
                _dispatcher.Dispatch(LotteryEventType.WelcomeOpenReq);
            }

            // 打开主界面
            if (Input.GetKeyDown(KeyCode.S))
            {
                _dispatcher.Dispatch(LotteryEventType.HomeOpenReq);
            }

            // 模拟红包数据
            if (Input.GetKeyDown(KeyCode.Alpha1))
            {
                _dispatcher.Dispatch(LotteryEventType.SpiRedGiftRewardReceived);
            }

            if (Input.GetKeyDown(KeyCode.Alpha2))
            {
                RoundDefRepository repo = StrangeIocUtils.GetInstance<RoundDefRepository>();
            }

            // 删除今天的抽奖记录
            if (Input.GetKeyDown(KeyCode.D))
            {
                UserQuestResultRepository userQuestResultRepo = StrangeIocUtils.GetInstance<UserQuestResultRepository>();
                // Matches quests whose questDate equals DateTime.Today exactly, which is today at
                // midnight. A questDate that carries a time of day is not deleted.
                IEnumerable<UserQuest> localStoreUserQuests = userQuestResultRepo.FindAll((UserQuest quest) => {
                     return quest.questDate == DateTime.Today;
                });
                userQuestResultRepo.DeleteAll(localStoreUserQuests);
            }

            // 请求 用户抽奖排期
            if (Input.GetKeyDown(KeyCode.J))
            {
                _dispatcher.Dispatch(LotteryEventType.UserQuestListReq);
            }

            // 模拟抽奖排期
            if (Input.GetKeyDown(KeyCode.Alpha9))
            {
                // 模拟历史记录
                UserQuestResultRepository repo = StrangeIocUtils.GetInstance<UserQuestResultRepository>();
                RoundDefRepository roundDefRepo = StrangeIocUtils.GetInstance<RoundDefRepository>();

                // Seeds 3 dates × 3 rounds = 9 quests. The rounds come from RoundDefRepository,
                // and each quest is saved through the result repository.
                DateTime[] questDates = new[] {
                    DateTime.ParseExact("2020-01-01", "yyyy-MM-dd", null),
                    DateTime.ParseExact("2020-01-08", "yyyy-MM-dd", null),
                    DateTime.ParseExact("2020-01-12", "yyyy-MM-dd", null)
                };

                int[] roundIds = new[] { 1, 2, 3 };

                foreach (DateTime date in questDates)
                {
                    foreach (int roundId in roundIds)
                    {
                        RoundDef roundDef = roundDefRepo.FindById(roundId);

                        UserQuest userQuest = new UserQuest();
                        // The id depends only on the date and the round id. The blocks below build
                        // quests for 2020-01-01 rounds 1 to 3 with the same ids as this loop's
                        // first date. What Save does with an existing id decides whether those
                        // random entries survive.
                        userQuest.id = UserQuest.GenerateId(date, roundDef.id);
                        userQuest.roundDef = roundDef;
                        // The int overload of Random.Range excludes its upper bound, so joinState
                        // is 0 or 1.
                        userQuest.joinState = UnityEngine.Random.Range(0, 2);

                        userQuest.questDate = date;
                        userQuest.questBeginTime = DateUtils.AddTimePart(date, roundDef.beginTimePart, "HH:mm");
                        userQuest.questEndTime = DateUtils.AddTimePart(date, roundDef.endTimePart, "HH:mm");

                        repo.Save(userQuest);
                    }
                }

                // roundId = 1, 设置为已结束
                DateTime todayDate = DateTime.ParseExact("2020-01-01", "yyyy-MM-dd", null);
                {
                    // The three nested blocks give rounds 1 to 3 of 2020-01-01 fixed states: round
                    // 1 has joinState 1, rounds 2 and 3 have joinState 0, and round 3 also has
                    // progress 2.
                    RoundDef roundDef = roundDefRepo.FindById(1);
                    UserQuest userQuest = new UserQuest();
                    userQuest.id = UserQuest.GenerateId(todayDate, roundDef.id);
                    userQuest.roundDef = roundDef;
                    userQuest.joinState = 1;

                    userQuest.questDate = todayDate;
                    // Builds "yyyy-MM-dd HH:mm" text and parses it back. For example, 2020-01-01
                    // with beginTimePart "10:00" gives 2020-01-01 10:00. A time part in any other
                    // shape makes ParseExact throw FormatException.
                    userQuest.questBeginTime = DateTime.ParseExact(string.Format("{0:yyyy-MM-dd} {1}", todayDate, roundDef.beginTimePart), "yyyy-MM-dd HH:mm", null);
                    userQuest.questEndTime = DateTime.ParseExact(string.Format("{0:yyyy-MM-dd} {1}", todayDate, roundDef.endTimePart), "yyyy-MM-dd HH:mm", null);
                    
                    repo.Save(userQuest);

                    // roundId = 2, 设置未满足参与要求
                    {
                        RoundDef r2 = roundDefRepo.FindById(2);
                        UserQuest userQuest2 = new UserQuest();
                        userQuest2.id = UserQuest.GenerateId(todayDate, r2.id);
                        userQuest2.roundDef = r2;
                        userQuest2.joinState = 0;

                        userQuest2.questDate = todayDate;
                        userQuest2.questBeginTime = DateTime.ParseExact(string.Format("{0:yyyy-MM-dd} {1}", todayDate, r2.beginTimePart), "yyyy-MM-dd HH:mm", null);
                        userQuest2.questEndTime = DateTime.ParseExact(string.Format("{0:yyyy-MM-dd} {1}", todayDate, r2.endTimePart), "yyyy-MM-dd HH:mm", null);
                        
                        repo.Save(userQuest2);

                        // roundId = 3, 设置为正在进行
                        {
                            RoundDef r3 = roundDefRepo.FindById(3);
                            UserQuest userQuest3 = new UserQuest();
                            userQuest3.id = UserQuest.GenerateId(todayDate, r3.id);
                            userQuest3.roundDef = r3;
                            userQuest3.joinState = 0;
                            // progress is set only here, so this quest differs from round 2 by its
                            // progress alone.
                            userQuest3.progress = 2;

                            userQuest3.questDate = todayDate;
                            userQuest3.questBeginTime = DateTime.ParseExact(string.Format("{0:yyyy-MM-dd} {1}", todayDate, r3.beginTimePart), "yyyy-MM-dd HH:mm", null);
                            userQuest3.questEndTime = DateTime.ParseExact(string.Format("{0:yyyy-MM-dd} {1}", todayDate, r3.endTimePart), "yyyy-MM-dd HH:mm", null);
                            
                            repo.Save(userQuest3);
                        }
                    }
                }
            }
        }
    }
}
