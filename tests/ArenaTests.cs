/*
 * Runs the arena scene through Scene and the shared GameFixture, drives it by dispatching context
 * events and invoking button callbacks directly, and checks log lines counted with scene.Count,
 * which views are active, and what their private fields hold. Rivals come from NewUser, which
 * signs in under a random id, opens the newcomer's packet and joins the arena, all by posting raw
 * JSON with its own token. The scene's own user posts with AccessTokenHolder.accessToken, so the
 * tests can act for both sides. Private view fields are reached by reflection through Field and
 * Rows. Being in the "game" xUnit collection, these tests never run in parallel with others of
 * that collection.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using LitJson;
using RedArena;
using RedGift;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Zalrevik.Mui;

/// <summary>
/// The arena example scene: its start, home and history, an attack with its guessing game, the
/// defense notice, and the guessing game's rules. Other users act through the server stand-in.
/// </summary>
[Collection("game")]
public class ArenaTests
{
    /// <summary>
    /// The context view class comes first and the rest are prefab paths under Resources, as the
    /// load of RedArena/ArenaView in the early-views test shows.
    /// </summary>
    private static readonly string[] SceneObjects = {"RedArena.ArenaExampleContextView", "RedArena/ArenaView", "RedGift/RedGiftView", "RedLottery/LotteryView"};

    private readonly GameFixture fixture;

    public ArenaTests(GameFixture fixture)
    {
        this.fixture = fixture;
    }

    /// <summary>The arena scene, signed in, with the wallet known.</summary>
    private Scene Arena(string prefs, out ArenaView view)
    {
        var scene = new Scene(fixture, prefs, SceneObjects);
        // RunUntil's result is asserted, so a wait that ends without a redGift_getBag reply fails
        // here and not in some later step.
        Assert.True(scene.RunUntil(() => scene.Count("Received: redGift_getBag") > 0));
        view = Object.FindObjectOfType<ArenaView>();
        return scene;
    }

    /// <summary>Posts one message to the server stand-in and returns the replies.</summary>
    private JsonData Post(string token, string type, string data)
    {
        // The body is a one-element JSON array of {type, data}. The data is pasted in unescaped,
        // so callers must pass ready JSON, and they take [0] as the first reply.
        return JsonMapper.ToObject(fixture.Post(token, "[{\"type\":\"" + type + "\",\"data\":" + data + "}]"));
    }

    /// <summary>A new user with the newcomer's red packet (0.30) in the wallet, in the arena; returns its token and id.</summary>
    private (string token, int id) NewUser()
    {
        // A new Guid on each call makes a new social account every time; the token is null because
        // nobody is signed in yet.
        var signIn = Post(null, "account_sign_in_social", "{\"providerId\":\"arena\",\"providerUserId\":\"" + System.Guid.NewGuid() + "\"}")[0]["data"];
        string token = (string) signIn["accessToken"];
        OpenPacket(token);
        Post(token, "arena_getInfo", "{}");
        return (token, (int) signIn["userId"]);
    }

    private void OpenPacket(string token)
    {
        var state = Post(token, "redGift_getQuestState", "{\"redPacketType\":1,\"redPacketParam\":0}")[0]["data"];
        // The packet token from the quest state is pasted into the open request, so the state must
        // be fetched first every time.
        Post(token, "redGift_openReward", "{\"redPacketToken\":\"" + state["redPacketToken"] + "\",\"giveUpFlag\":0}");
    }

    /// <summary>The attack's record from the reply.</summary>
    private JsonData Attack(string token, int recordType, int targetId)
    {
        return Post(token, "arena_attack", "{\"recordType\":" + recordType + ",\"targetId\":" + targetId + "}")[0]["data"]["record"];
    }

    /// <summary>A new rival attacks the user until it wins (the server picks each result), the next one when its 5 tickets
    /// are spent; returns the winner's id and record.</summary>
    private (int id, JsonData record) WonAttackOn(int userId)
    {
        // At most 6 rivals with 5 attacks each, 30 attacks in all, before the test gives up.
        for (int i = 0; i < 6; i++)
        {
            var rival = NewUser();
            for (int ticket = 0; ticket < 5; ticket++)
            {
                var record = Attack(rival.token, 0, userId);
                if ((int) record["state"] == 1)
                {
                    return (rival.id, record);
                }
            }
        }

        throw new Xunit.Sdk.XunitException("No attack won.");
    }

    /// <summary>The name of the state shown in a record row.</summary>
    private static string StateShown(Transform row)
    {
        // Single demands exactly one active child under State, so a row that shows no state, or
        // two, fails.
        return row.Find("State").Cast<Transform>().Single(t => t.gameObject.activeSelf).name;
    }

    private static T Field<T>(object o, string name)
    {
        // With these flags Type.GetField finds only fields declared on the object's own class, not
        // a base class's private ones. An unknown name gives null, and therefore a
        // NullReferenceException.
        return (T) o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
    }

    private static List<Transform> Rows(object view, string list)
    {
        // Inactive children of the list are left out, so only rows that are shown count.
        return Field<UIList>(view, list).transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).ToList();
    }

    private static string TextAt(Transform row, string path)
    {
        return row.Find(path).GetComponent<Text>().text;
    }

    private static string Masked(int id)
    {
        string s = id.ToString();
        // Keeps the first two digits and the last one and stars the rest: 123456 gives 12***6. An
        // id under three digits makes a negative star count and throws.
        return s.Substring(0, 2) + new string('*', s.Length - 3) + s.Substring(s.Length - 1);
    }

    private static string Money(JsonData value)
    {
        // F uses the current culture's decimal separator and two decimals: 0.3 gives 0.30.
        return ((double) value).ToString("F");
    }

    [Fact]
    public void StartConfiguresGiftThenArenaRunsSetupAfterTheBindingsTicksEveryTenSecondsWithViewsClosed()
    {
        using (var scene = Arena("arena-start", out var view))
        {
            var lines = scene.logs.ToList();
            // The indexes pin the log order: service URL, arena configuration, arena message
            // handler, then gift message handler.
            int arenaConfig = lines.FindIndex(l => l.Contains("[RedArena] ArenaConfiguration done."));
            int setup = lines.FindIndex(l => l.Contains("[RedArena] ArenaMessageHandler Initialized."));
            int start = lines.FindIndex(l => l.Contains("[RedGift] RedGiftMessageHandler Initialized."));
            Assert.True(lines.FindIndex(l => l.Contains("[HTTP] _serviceUrl")) < arenaConfig);
            Assert.True(arenaConfig < setup && setup < start);
            Assert.All(new ArenaBaseView[] {view.homeView, view.attackHistoryView, view.battleResultView, view.defenseNoticeView, view.guessingGameView},
                v => Assert.False(v.gameObject.activeSelf));

            // The ticks before the sign-in send nothing; then one every 10 s.
            Assert.True(scene.RunUntil(() => scene.Count("msgtype=arena_getInfo") == 1));
            lines = scene.logs.ToList();
            Assert.True(lines.FindIndex(l => l.Contains("Received: account_sign_in_social")) < lines.FindIndex(l => l.Contains("msgtype=arena_getInfo")));
            // With a tick every 10 s, 25 more seconds bring two more requests after the first, so
            // 1 + 2 = 3.
            scene.Run(25);
            Assert.Equal(3, scene.Count("msgtype=arena_getInfo"));
            Assert.Equal(0, scene.Count("Exception"));
        }
    }

    [Fact]
    public void ViewsThatWokeBeforeTheContextGetTheirMediatorsAfterItsBindings()
    {
        // No scene objects are passed, so the test builds the root itself. The view is
        // instantiated under it before any context exists, and it has no mediator until the
        // context view component is added.
        using (var scene = new Scene(fixture, "arena-early"))
        {
            var root = new GameObject("ArenaExampleContextView");
            var view = Object.Instantiate(Resources.Load<GameObject>("RedArena/ArenaView"), root.transform);
            Assert.Null(view.GetComponent<ArenaMediator>());
            root.AddComponent<ArenaExampleContextView>();
            // The mediator is present right after AddComponent, with no frame run in between.
            Assert.NotNull(view.GetComponent<ArenaMediator>());
            Assert.True(scene.RunUntil(() => scene.Count("[RedArena] ArenaMessageHandler Initialized.") == 1));
        }
    }

    [Fact]
    public void HomeShowsTicketsNextTicketTargetsAndDefenseRecordsAndHistoryTheAttacksAndTotal()
    {
        using (var scene = Arena("arena-home", out var view))
        {
            var rival = NewUser();
            int me = System.Convert.ToInt32(StrangeIocUtils.GetInstance<RedGiftManager>().GetUserId());
            // Puts the scene's user in the arena, as NewUser does for rivals, so the rival's
            // attack has a target.
            Post(AccessTokenHolder.accessToken, "arena_getInfo", "{}");
            var defense = Attack(rival.token, 0, me);
            var attack = Attack(AccessTokenHolder.accessToken, 0, rival.id);
            // Read after both attacks, so the tickets, targets and totals include them.
            var info = Post(AccessTokenHolder.accessToken, "arena_getInfo", "{}")[0]["data"];

            int requests = scene.Count("msgtype=arena_getInfo");
            StrangeIocUtils.GetContextDispatcher().Dispatch(ArenaEventType.HomeOpenReq);
            var home = view.homeView;
            Assert.True(home.gameObject.activeSelf);
            // Opening home sends exactly one more request to the server.
            Assert.Equal(requests + 1, scene.Count("msgtype=arena_getInfo"));
            Assert.True(scene.RunUntil(() => Rows(home, "_targetList").Count > 0));
            Assert.Equal("挑战券:" + info["tickets"], Field<Text>(home, "_ticketText").text);
            Assert.Matches(@"^\d\d:\d\d后获得1张挑战券$", Field<Text>(home, "_addTicketText").text);

            // Rows are told apart by the masked name; Single fails if the rival's row is missing
            // or appears twice.
            var target = Rows(home, "_targetList").Single(r => TextAt(r, "_usernameText") == "用户" + Masked(rival.id));
            var targetInfo = info["targets"].Cast<JsonData>().Single(t => (int) t["userId"] == rival.id);
            Assert.Equal(Money(targetInfo["balance"]) + "元", TextAt(target, "_balanceText"));
            Assert.Equal("+" + Money(targetInfo["bonus"]) + "元", TextAt(target, "_bonusText"));
            var enemy = Rows(home, "_defenseRecordList")[0];
            Assert.Equal("用户" + Masked(rival.id), TextAt(enemy, "_usernameText"));
            Assert.Equal("-" + Money(defense["bonus"]) + "元", TextAt(enemy, "_lossText"));
            // A server state of 1 shows the Snatched child, and any other state shows the Failed
            // one.
            Assert.Equal((int) defense["state"] == 1 ? "Snatched" : "Failed", StateShown(enemy));

            // onClick.Invoke calls the listeners at once, skipping the active and interactable
            // checks that a pointer click goes through.
            Field<Button>(home, "_historyButton").onClick.Invoke();
            var history = view.attackHistoryView;
            Assert.True(history.gameObject.activeSelf);
            Assert.False(home.gameObject.activeSelf);
            var row = Rows(history, "_attackRecordList")[0];
            Assert.Equal("+" + Money(attack["bonus"]) + "元", TextAt(row, "_bonusText"));
            Assert.Equal((int) attack["state"] == 1 ? "Won" : "Lost", StateShown(row));
            Assert.Equal("抢夺成功总次数:" + info["totalAttacks"], Field<Text>(history, "_noticeText").text);

            Field<Button>(history, "_closeButton").onClick.Invoke();
            Assert.True(home.gameObject.activeSelf);
            Assert.False(history.gameObject.activeSelf);
            Assert.Equal(0, scene.Count("Exception"));
        }
    }

    [Fact]
    public void AttackPlaysTheGuessingGameToItsResultAndShowsTheBonusInTheWallet()
    {
        using (var scene = Arena("arena-attack", out var view))
        {
            var rival = NewUser();
            StrangeIocUtils.GetContextDispatcher().Dispatch(ArenaEventType.HomeOpenReq);
            // Waits until the rival's row appears among the targets before its attack button is
            // pressed.
            Assert.True(scene.RunUntil(() => Rows(view.homeView, "_targetList").Any(r => TextAt(r, "_usernameText") == "用户" + Masked(rival.id))));
            var manager = StrangeIocUtils.GetInstance<RedGiftManager>();

            double before = manager.balance;
            // The balance and the getBag count taken before the attack are the baselines for the
            // checks after the result.
            int bags = scene.Count("msgtype=redGift_getBag");
            var row = Rows(view.homeView, "_targetList").Single(r => TextAt(r, "_usernameText") == "用户" + Masked(rival.id));
            row.Find("_attackButton").GetComponent<Button>().onClick.Invoke();
            var game = view.guessingGameView;
            Assert.True(scene.RunUntil(() => game.gameObject.activeSelf));
            Assert.True(view.homeView.gameObject.activeSelf);
            // The server picks the result; the game plays its guessing game to it.
            var record = Post(AccessTokenHolder.accessToken, "arena_getInfo", "{}")[0]["data"]["attackRecords"][0];
            int state = (int) record["state"];
            // Concatenating a bool writes True or False, so a won record (state 1) must have
            // logged StartNewGame True exactly once.
            Assert.Equal(1, scene.Count("[GuessingGameView] StartNewGame " + (state == 1)));

            var bar = Field<GameObject>(game, "_bottomBar");
            var rock = bar.transform.Find("Rock").GetComponent<Toggle>();
            var result = view.battleResultView;
            Assert.True(scene.RunUntil(() =>
            {
                // Rock is picked whenever the bar takes input and the game is open. Toggle.Set
                // returns at once when the value does not change, so a pick only registers if rock
                // was turned off again.
                if (bar.GetComponent<CanvasGroup>().interactable && game.gameObject.activeSelf)
                {
                    rock.isOn = true;
                }

                return result.gameObject.activeSelf;
            }));
            Assert.False(game.gameObject.activeSelf);
            // Each ShowResultText 2 line is followed by one more round, so two such lines mean
            // three StartRound lines.
            Assert.Equal(1 + scene.Count("ShowResultText 2"), scene.Count("[GuessingGameView] StartRound"));
            Assert.EndsWith("ShowResultText " + state, scene.logs.Last(l => l.Contains("ShowResultText")));

            double bonus = (double) record["bonus"];
            Assert.Equal(state == 1, Field<GameObject>(result, "_winGroup").activeSelf);
            Assert.Equal(state == 0, Field<GameObject>(result, "_lossGroup").activeSelf);
            Assert.Equal("+" + Money(record["bonus"]) + "元", Field<Text>(result, "_amountText").text);
            // A lost attack brings nothing, and a won one brings a positive bonus.
            Assert.True(state == 0 ? bonus == 0 : bonus > 0);
            Assert.Equal(bags + 1, scene.Count("msgtype=redGift_getBag"));
            // The balance rises by the bonus, within 0.001 to allow for floating-point error.
            Assert.True(scene.RunUntil(() => System.Math.Abs(manager.balance - (before + bonus)) < 0.001));
            Assert.Equal(0, scene.Count("Exception"));
        }
    }

    [Fact]
    public void DefenseNoticeShowsWhoTookHowMuchItsDetailOpensTheEnemiesAndItsCloseTheRevengeButton()
    {
        using (var scene = Arena("arena-defense", out var view))
        {
            OpenPacket(AccessTokenHolder.accessToken);
            Assert.True(scene.RunUntil(() => scene.Count("Received: arena_getInfo") > 0));
            int me = System.Convert.ToInt32(StrangeIocUtils.GetInstance<RedGiftManager>().GetUserId());
            var notice = view.defenseNoticeView;
            var text = Field<Text>(notice, "_noticeText");

            // Runs twice, leaving the notice once through its detail button and once through its
            // close button. Each pass needs a new won attack, because the notice it waits for
            // carries that attack's name and amount.
            foreach (bool detail in new[] {true, false})
            {
                var (rival, record) = WonAttackOn(me);
                string expected = "您在世界抢夺中被用户" + Masked(rival) + "抢走了" + Money(record["bonus"]) + "元";
                // The exact text ties the notice to this pass's attack, so the first pass's notice
                // cannot satisfy the second pass.
                Assert.True(scene.RunUntil(() => notice.gameObject.activeSelf && text.text == expected));

                int requests = scene.Count("msgtype=arena_getInfo");
                Field<Button>(notice, detail ? "_detailButton" : "_closeButton").onClick.Invoke();
                Assert.False(notice.gameObject.activeSelf);
                var home = view.homeView;
                if (detail)
                {
                    Assert.True(home.gameObject.activeSelf);
                    // Detail opens home with one getInfo request and the enemies tab selected; its
                    // list is shown, while the targets list and the revenge button are hidden.
                    Assert.Equal(requests + 1, scene.Count("msgtype=arena_getInfo"));
                    Assert.True(Field<UIList>(home, "_defenseRecordList").gameObject.activeInHierarchy);
                    Assert.False(Field<UIList>(home, "_targetList").gameObject.activeInHierarchy);
                    Assert.True(Field<Toggle>(home, "_enemyToggle").isOn);
                    Assert.False(Field<Toggle>(home, "_targetToggle").isOn);
                    Assert.False(Field<Button>(home, "_revengeButton").gameObject.activeSelf);
                }
                else
                {
                    Assert.True(Field<Button>(home, "_revengeButton").gameObject.activeSelf);
                }
            }
            Assert.Equal(0, scene.Count("Exception"));
        }
    }

    [Fact]
    public void GuessingGameGivesTheOpponentTheOptionThatMakesTheChosenResult()
    {
        // Each key beats its value.
        var beats = new Dictionary<GuessingOptionType, GuessingOptionType>
        {
            {GuessingOptionType.Rock, GuessingOptionType.Scissors},
            {GuessingOptionType.Scissors, GuessingOptionType.Paper},
            {GuessingOptionType.Paper, GuessingOptionType.Rock},
        };
        var game = new GuessingGame();
        foreach (GuessingOptionType me in beats.Keys)
        {
            // Win gives the opponent the option the player beats, Loss gives one that beats the
            // player, and Draw gives the player's own option.
            Assert.Equal(beats[me], game.GetOptionByResult(me, GuessingResult.Win));
            Assert.Equal(me, beats[game.GetOptionByResult(me, GuessingResult.Loss)]);
            Assert.Equal(me, game.GetOptionByResult(me, GuessingResult.Draw));
        }

        foreach (bool final in new[] {true, false})
        {
            // With drawChance 0 the result follows finalResult (true gives Win, false gives Loss),
            // and the opponent takes the option GetOptionByResult gives for that result.
            game = new GuessingGame {meOption = GuessingOptionType.Paper, finalResult = final, drawChance = 0};
            game.OnSelectOption();
            Assert.Equal(final ? GuessingResult.Win : GuessingResult.Loss, game.attackResult);
            Assert.Equal(game.GetOptionByResult(GuessingOptionType.Paper, game.attackResult), game.targetOption);
            // drawChance 1 makes the round a Draw, with the opponent on the player's own Paper.
            game.drawChance = 1;
            game.OnSelectOption();
            Assert.Equal(GuessingResult.Draw, game.attackResult);
            Assert.Equal(GuessingOptionType.Paper, game.targetOption);
        }
    }
}
