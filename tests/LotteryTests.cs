/*
 * Drives the lottery example scene through the shared harness. Each test builds its own Scene with
 * a separate prefs file, steps frames, presses keys and sends pointer clicks, then reads the texts
 * of the active views and the user quest repository. Quests are saved with times around the
 * current clock, so the ended, running and coming rounds stay fixed for the asserts. Helpers are
 * static and the tests share the static now, which holds because the collection runs one test at a
 * time.
 */
using System;
using System.Linq;
using RedLottery;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The lottery example scene: start, welcome, home and its rounds, red packets and joining,
/// history, the sample keys, localised texts.
/// </summary>
[Collection("game")]
public class LotteryTests
{
    /// <summary>
    /// Injected by xUnit as the single GameFixture of the "game" collection, so every test here
    /// talks to the same server and writes under the same temporary folder.
    /// </summary>
    private readonly GameFixture fixture;

    public LotteryTests(GameFixture fixture)
    {
        this.fixture = fixture;
    }

    /// <summary>
    /// The "lottery-" prefix plus a name that differs per test gives each test its own PlayerPrefs
    /// file, so quests saved by one test are not read by another.
    /// </summary>
    private Scene Start(string prefs)
    {
        return new Scene(fixture, "lottery-" + prefs, "RedLottery.LotteryExampleContextView", "RedLottery.LotteryExampleScript",
            "RedLottery/LotteryView", "RedGift/RedGiftView");
    }

    private static void Key(Scene scene, KeyCode key)
    {
        // The key is handled in the frames that follow, so the 0.2 seconds of game time let the
        // views react before the test reads them.
        EngineHost.PressKey(key);
        scene.Run(0.2f);
    }

    /// <summary>A click as the event system gives it: a disabled button takes none.</summary>
    private static bool Click(Scene scene, GameObject target)
    {
        // Execute returns whether some handler on the target took the event, and the asserts use
        // false to show a disabled button; the 0.2 seconds that follow let the click's effects
        // show.
        bool taken = ExecuteEvents.Execute(target, new PointerEventData(EventSystem.current) { button = PointerEventData.InputButton.Left },
            ExecuteEvents.pointerClickHandler);
        scene.Run(0.2f);
        return taken;
    }

    private static string Text(Transform parent, string name)
    {
        // Find looks for a child by name, so a missing child ends the test with a null reference
        // rather than a failed assert.
        return parent.Find(name).GetComponent<Text>().text;
    }

    private static Transform[] Rows(Scene scene, string list)
    {
        // Gives the direct children of the list in hierarchy order; scene.Find returns only active
        // objects, so the list has to be showing.
        return scene.Find(list).transform.Cast<Transform>().ToArray();
    }

    private static Transform Row(Scene scene, int round)
    {
        // Rows are matched by their label, round 2 giving "t2h"; Single fails if no row matches or
        // if two rows share a round.
        return Rows(scene, "QuestList").Single(r => Text(r, "_roundText") == "t" + round + "h");
    }

    /// <summary>
    /// Set by KeepRoundsAroundNow and read again by the asserts, so the times they format are the
    /// ones the quests were saved with.
    /// </summary>
    private static DateTime now;

    /// <summary>Keeps today's user quest of a round with times around now, as the rounds' own would be.</summary>
    private static void Keep(int round, double beginHours, double endHours)
    {
        UserQuest userQuest = new UserQuest();
        // The same date and round give the same id, so saving here takes the place of the quest
        // the setup made; the red-packet test relies on this to bring round 2's progress back to
        // zero.
        userQuest.id = UserQuest.GenerateId(DateTime.Today, round);
        userQuest.roundDef = StrangeIocUtils.GetInstance<RoundDefRepository>().FindById(round);
        userQuest.questDate = DateTime.Today;
        // Hours are offsets from now: -1 and 1 make a round that began an hour ago and ends in an
        // hour.
        userQuest.questBeginTime = now.AddHours(beginHours);
        userQuest.questEndTime = now.AddHours(endHours);
        StrangeIocUtils.GetInstance<UserQuestResultRepository>().Save(userQuest);
    }

    /// <summary>Round 1 has ended, round 2 runs, rounds 3 and 4 are still to come.</summary>
    private static void KeepRoundsAroundNow()
    {
        // One reading of the clock serves all four rounds, so their times line up exactly hour by
        // hour.
        now = DateTime.Now;
        Keep(1, -2, -1);
        Keep(2, -1, 1);
        Keep(3, 1, 2);
        Keep(4, 2, 3);
    }

    [Fact]
    public void StartBindsTheMessagesAndRoundsBeforeTheSetupAndTheRulesShowThem()
    {
        using (var scene = Start("start"))
        {
            // The 0.2 seconds let the setup run and log its count before anything is asserted.
            scene.Run(0.2f);
            Assert.Equal(1, scene.Count("[RedLottery] CommandSetup: 4 user quests today."));
            Assert.Equal(4, StrangeIocUtils.GetInstance<UserQuestResultRepository>().FindAll(q => q.questDate == DateTime.Today).Count());

            Key(scene, KeyCode.S);
            // Opening the rules hides the home view and shows the title and body from the message
            // source, with the body compared against its RedLottery.RuleBody message.
            Assert.True(Click(scene, scene.Find("_ruleButton")));
            Assert.Null(scene.Find("HomeView"));
            Assert.Equal("活动规则", scene.Find("_titleText").GetComponent<Text>().text);
            Assert.StartsWith("1. 每天分多轮抽奖", scene.Find("_bodyText").GetComponent<Text>().text);
            Assert.Equal(StrangeIocUtils.GetInstance<MessageSourceAccessor>().GetMessage("RedLottery.RuleBody"),
                scene.Find("_bodyText").GetComponent<Text>().text);

            Assert.True(Click(scene, scene.Find("RuleView").transform.Find("_closeButton").gameObject));
            Assert.NotNull(scene.Find("HomeView"));
            Assert.Null(scene.Find("RuleView"));
            // Count matches any log line that contains the word, so this covers exceptions logged
            // at every level.
            Assert.Equal(0, scene.Count("Exception"));
        }
    }

    [Fact]
    public void WelcomeOpensOnlyWithoutARedGiftViewAndShowsItsCloseButtonLate()
    {
        using (var scene = Start("welcome"))
        {
            scene.Run(0.2f);
            GameObject redGiftDialog = UnityEngine.Object.FindObjectOfType<RedGift.RedGiftView>().exchangeGemView.gameObject;
            // The red-gift view's exchange dialog is switched on by hand; while it is active, key
            // A opens no welcome view.
            redGiftDialog.SetActive(true);
            Key(scene, KeyCode.A);
            Assert.Null(scene.Find("WelcomeView"));

            redGiftDialog.SetActive(false);
            Key(scene, KeyCode.A);
            Assert.NotNull(scene.Find("WelcomeView"));
            Assert.Null(scene.Find("_closeButton"));
            // Key has already run 0.2 seconds, so this brings the welcome view to the delay minus
            // 0.3 seconds, still without the close button; the next 0.6 seconds take it to the
            // delay plus 0.3.
            scene.Run(LotteryProperties.GiveUpButtonShowDelayTime - 0.5f);
            Assert.Null(scene.Find("_closeButton"));
            scene.Run(0.6f);
            Assert.True(Click(scene, scene.Find("_closeButton")));
            Assert.Null(scene.Find("WelcomeView"));

            Key(scene, KeyCode.A);
            // Opening the welcome view again starts its delay again, so the close button is hidden
            // once more.
            Assert.Null(scene.Find("_closeButton"));
            Assert.True(Click(scene, scene.Find("_enterButton")));
            Assert.Null(scene.Find("WelcomeView"));
            // The enter button leads to the home view, whose list has one row for each of the four
            // rounds.
            Assert.Equal(4, Rows(scene, "QuestList").Length);
        }
    }

    [Fact]
    public void HomeShowsTodaysRoundsByTheClockTheWinnersAndTheUserId()
    {
        using (var scene = Start("home"))
        {
            scene.Run(0.2f);
            // The setup's quests are overwritten after its first frames, so home shows the rounds
            // timed around now.
            KeepRoundsAroundNow();
            Key(scene, KeyCode.S);

            Assert.Equal(new[] { "t1h", "t2h", "t3h", "t4h" }, Rows(scene, "QuestList").Select(r => Text(r, "_roundText")));
            Assert.EndsWith("已结束", Text(Row(scene, 1), "_timeText"));
            Assert.Equal("未参与抽奖", Text(Row(scene, 1), "_progressText"));
            Assert.EndsWith("正在进行", Text(Row(scene, 2), "_timeText"));
            // No red packet has been taken yet, so round 2 still needs all five.
            Assert.Equal("距离可参与还需领取5个红包", Text(Row(scene, 2), "_progressText"));
            Assert.Equal("18元", Text(Row(scene, 2), "_rewardCashText"));
            Assert.Equal("5名", Text(Row(scene, 2), "_userNumberText"));
            Assert.EndsWith("可参与", Text(Row(scene, 3), "_timeText"));
            // Round 3's time text is the hour and minute of its saved begin and end, followed by
            // the coming state.
            Assert.Equal(now.AddHours(1).ToString("HH:mm") + "-" + now.AddHours(2).ToString("HH:mm") + "可参与",
                Text(Row(scene, 3), "_timeText"));

            Assert.Equal("我的ID:a2d08", scene.Find("_userIdText").GetComponent<Text>().text);
            // Round 1's ten winners of 8 yuan, ids in hex with the middle masked.
            string first = scene.Find("_noticeText").GetComponent<Text>().text;
            // The winner's id keeps two hex digits, masks the middle and keeps the last digit, and
            // both the id and the amount are coloured.
            Assert.Matches("^恭喜<color='#ffe74b'>[0-9a-f]{2}\\*+[0-9a-f]</color>获得<color='#ffe74b'>8元红包</color>$", first);
            scene.Run(5f);
            // After five game seconds the notice shows a different text, so it moves on through
            // the winners.
            Assert.NotEqual(first, scene.Find("_noticeText").GetComponent<Text>().text);
        }
    }

    [Fact]
    public void RedPacketsCountForTheRunningRoundWhichIsJoinedOnceItsProgressIsMet()
    {
        using (var scene = Start("packets"))
        {
            scene.Run(0.2f);
            KeepRoundsAroundNow();
            Key(scene, KeyCode.S);
            for (int i = 0; i < 4; i++)
            {
                // Four packets while round 2 runs take its progress from 0 to 4 of 5.
                Key(scene, KeyCode.Alpha1);
            }

            Assert.Equal("距离可参与还需领取1个红包", Text(Row(scene, 2), "_progressText"));
            // A round that has not begun shows no progress text.
            Assert.Equal("", Text(Row(scene, 3), "_progressText"));
            Assert.False(Click(scene, Row(scene, 1).Find("_joinButton").gameObject));
            // The buttons of the ended round and the coming round take no click.
            Assert.False(Click(scene, Row(scene, 3).Find("_joinButton").gameObject));
            // The running round's button takes the click, but with 4 of 5 the join is refused and
            // logged.
            Assert.True(Click(scene, Row(scene, 2).Find("_joinButton").gameObject));
            Assert.Equal(1, scene.Count("Join refused"));

            Key(scene, KeyCode.Alpha1);
            Assert.Equal("您已达成抽奖条件", Text(Row(scene, 2), "_progressText"));
            // The fifth packet met the condition, so this join goes through and the round waits
            // for its draw; the join after it is refused.
            Assert.True(Click(scene, Row(scene, 2).Find("_joinButton").gameObject));
            Assert.Equal("等待开奖", Text(Row(scene, 2), "_progressText"));
            Assert.True(Click(scene, Row(scene, 2).Find("_joinButton").gameObject));
            Assert.Equal(2, scene.Count("Join refused"));

            // Kept on the device.
            UserQuest kept = new UserQuestResultRepository().FindById(UserQuest.GenerateId(DateTime.Today, 2));
            // A new repository reads what was saved on the device, so progress and join state have
            // been persisted and are not only held in memory.
            Assert.Equal(5, kept.progress);
            Assert.True(kept.IsJoined);

            // With no round running, a red packet counts for none.
            Keep(2, -1, -0.5);
            // Round 2 was saved again as ended half an hour ago, with its progress back at zero;
            // with no round running, the packet is logged as unused and the progress stays zero.
            Key(scene, KeyCode.Alpha1);
            Assert.Equal(1, scene.Count("No round is running"));
            Assert.Equal(0, StrangeIocUtils.GetInstance<UserQuestResultRepository>().FindById(UserQuest.GenerateId(DateTime.Today, 2)).progress);
        }
    }

    [Fact]
    public void HistoryShowsTheEndedUserQuestsLatestFirstAndTheirWinners()
    {
        using (var scene = Start("history"))
        {
            scene.Run(0.2f);
            KeepRoundsAroundNow();
            // The sample quests are saved before home opens, so the history reads them too.
            Key(scene, KeyCode.Alpha9);
            Key(scene, KeyCode.S);
            Assert.True(Click(scene, scene.Find("_historyButton")));
            Assert.Null(scene.Find("HomeView"));

            // Today's round 1, then the nine sample rounds of 2020, latest first.
            Transform[] rows = Rows(scene, "HistoryList");
            // Of today's rounds only round 1 has ended, so the list holds it and the nine sample
            // quests: ten rows.
            Assert.Equal(10, rows.Length);
            Assert.Equal("t1h", Text(rows[0], "_roundText"));
            // The last three rows are the three rounds of the earliest sample day, latest round
            // first.
            Assert.Equal(new[] { "t3h", "t2h", "t1h" }, rows.Skip(7).Select(r => Text(r, "_roundText")));
            Assert.Equal(new[] { "18:00-20:00已结束", "14:00-16:00已结束", "10:00-12:00已结束" }, rows.Skip(7).Select(r => Text(r, "_timeText")));
            // That day's round 1 is the joined one (join state 1, as the next test shows), so it
            // shows the not-won text, while the two rounds that were not joined show the
            // not-joined text.
            Assert.Equal(new[] { "未参与抽奖", "未参与抽奖", "未中奖,请明天再来" }, rows.Skip(7).Select(r => Text(r, "_progressText")));
            Assert.Contains("获得<color='#ffe74b'>8元红包</color>", scene.Find("_noticeText").GetComponent<Text>().text);
            Assert.Equal("我的ID:a2d08", scene.Find("_userIdText").GetComponent<Text>().text);

            // Closing the history brings the home view back.
            Assert.True(Click(scene, scene.Find("HistoryView").transform.Find("_closeButton").gameObject));
            Assert.NotNull(scene.Find("HomeView"));
        }
    }

    [Fact]
    public void SampleKeysSaveTheHistoryDeleteTodayAndReadTheLists()
    {
        using (var scene = Start("keys"))
        {
            scene.Run(0.2f);
            var repo = StrangeIocUtils.GetInstance<UserQuestResultRepository>();
            Key(scene, KeyCode.Alpha9);
            // Alpha9 saves nine sample quests, all dated in one past year.
            Assert.Equal(9, repo.FindAll(q => q.questDate.Year == 2020).Count());
            UserQuest[] firstDay = repo.FindAll(q => q.questDate == new DateTime(2020, 1, 1)).OrderBy(q => q.questRoundNumber).ToArray();
            // On the first sample day only round 1 is joined, and only round 3 has progress, 2.
            Assert.Equal(new[] { 1, 0, 0 }, firstDay.Select(q => q.joinState));
            Assert.Equal(new[] { 0, 0, 2 }, firstDay.Select(q => q.progress));

            Key(scene, KeyCode.S);
            // D removes today's quests only; the samples stay.
            Key(scene, KeyCode.D);
            Assert.Empty(repo.FindAll(q => q.questDate == DateTime.Today));
            Assert.Equal(9, repo.FindAll(q => q.questDate.Year == 2020).Count());

            Key(scene, KeyCode.J);
            // J gives four fresh quests for today with no progress, and the home list shows a row
            // for each.
            Assert.Equal(4, repo.FindAll(q => q.questDate == DateTime.Today && q.progress == 0).Count());
            Assert.Equal(4, Rows(scene, "QuestList").Length);

            Assert.Equal(0, scene.Count("Exception"));
        }
    }

    [Fact]
    public void LocalisedTitlesShowTheirMessages()
    {
        using (var scene = Start("i18n"))
        {
            scene.Run(0.2f);
            Key(scene, KeyCode.A);
            // Each view's Title child shows its localised message as soon as that view opens.
            Assert.Equal("红包抽奖", scene.Find("WelcomeView").transform.Find("Title").GetComponent<Text>().text);
            Key(scene, KeyCode.S);
            Assert.Equal("今日抽奖", scene.Find("HomeView").transform.Find("Title").GetComponent<Text>().text);
            Assert.True(Click(scene, scene.Find("_historyButton")));
            Assert.Equal("我的抽奖记录", scene.Find("HistoryView").transform.Find("Title").GetComponent<Text>().text);
        }
    }
}
