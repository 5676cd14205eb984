/*
 * Opens the hall for a named account and exercises its buttons. It then checks the panels they
 * open against server replies, context events and the scene log. Counter attaches a listener to
 * the context dispatcher and returns a closure that reads its running count. This lets a test show
 * that a reply arrived by the time a click returns. Shown picks the rows of a list that are active
 * and at unit scale, so hidden rows are not counted. The ads tests build the ad services directly,
 * and the config test pulls sections from the AppMulti resource to see which service gets chosen.
 */
using System.Collections.Generic;
using System.Linq;
using LitJson;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Zalrevik;

/// <summary>
/// The hall's buttons and what they open: warehouse, order form, cash-out panels, lottery, steal,
/// chest and transport car; the ads services, the SDK reports and the coin text.
/// </summary>
[Collection("game")]
public class HallTests
{
    private readonly GameFixture fixture;

    public HallTests(GameFixture fixture)
    {
        this.fixture = fixture;
    }

    /// <summary>A scene with the hall open after sign-in.</summary>
    private Scene Hall(string prefs, out TinyFarmUIMainView hall)
    {
        var scene = new Scene(fixture, prefs, "AppContextView", "DemoAdsView");
        // A new account starts with 100 coins, and the hall counts as ready once its coin text
        // shows them.
        Assert.True(scene.RunUntil(() => Object.FindObjectOfType<TinyFarmUIMainView>()?.CoinCount.text == "100"));
        hall = Object.FindObjectOfType<TinyFarmUIMainView>();
        return scene;
    }

    /// <summary>Counts the context events of the type from now on.</summary>
    private static System.Func<int> Counter(FarmEventType type)
    {
        int count = 0;
        // The listener is added without being removed, and count lives in the closure, so each
        // call to the returned function reads the total so far.
        StrangeIocUtils.GetContextDispatcher().AddListener(type, (IEvent e) => count++);
        return () => count;
    }

    private static List<Transform> Shown(Transform list)
    {
        // A row counts only when it is active and at scale one. Rows that are active but scaled
        // differently are left out.
        return list.Cast<Transform>().Where(t => t.gameObject.activeSelf && t.localScale == Vector3.one).ToList();
    }

    private static string TextAt(Transform row, string path)
    {
        return row.Find(path).GetComponent<Text>().text;
    }

    [Fact]
    public void WarehouseShowsARowPerHeldItemWithItsCountDefAndSprite()
    {
        using (var scene = Hall("warehouse", out var hall))
        {
            // The crops come as a player's do: plots 1 and 3 planted, sped up and harvested (plot 3 twice),
            // sent with the game's own access token.
            var steps = new[] {("plant", 1), ("plant", 3), ("speedUpAll", 0), ("harvest", 1), ("harvest", 3), ("plant", 3), ("speedUpAll", 0), ("harvest", 3)};
            // Builds one JSON array of farmland requests, each with a type of farmland_ plus the
            // step name and the plot id as farmlandDefId. The speed-up steps carry id 0.
            string body = "[" + string.Join(",", steps.Select(s => "{\"type\":\"farmland_" + s.Item1 + "\",\"data\":{\"farmlandDefId\":" + s.Item2 + ",\"priceType\":2001}}")) + "]";
            // The batch is posted with the game's own token so the items land in this account's
            // backpack before the warehouse is opened.
            Assert.DoesNotContain("system_error", fixture.Post(AccessTokenHolder.accessToken, body));
            List<WareHouseItem> items = null;
            // Captures the item list carried by the bag reply event, so the test can check the
            // data as well as the rows.
            StrangeIocUtils.GetContextDispatcher().AddListener(FarmEventType.WareHouseGetBagSuccess, (IEvent e) => items = (List<WareHouseItem>) e.data);

            hall.WareHouse.onClick.Invoke();
            var panel = Object.FindObjectOfType<WarehouseInfoPanelView>();
            // The item list stays hidden until the bag reply arrives, and one backpack request is
            // made for it.
            Assert.False(panel.ItemList.gameObject.activeSelf);
            Assert.True(scene.RunUntil(() => panel.ItemList.gameObject.activeSelf));
            Assert.Equal(1, scene.Count("msgtype=backpack_getItemList"));

            // Plot 1 was harvested once and plot 3 twice, so there are two items: id 1 with count
            // 1 and id 3 with count 2.
            Assert.Equal(new[] {1, 3}, items.Select(i => i.id));
            Assert.Equal(new[] {"小麦", "茄子"}, items.Select(i => i.propDef.name));
            Assert.Equal("TinyFarm/Sprite/茄子", items[1].spritePath);
            var rows = panel.ItemList.Cast<Transform>().Where(t => t.gameObject.activeSelf).ToList();
            Assert.Equal(new[] {"1", "2"}, rows.Select(r => TextAt(r, "Count")));
            Assert.Equal(new[] {"小麦", "茄子"}, rows.Select(r => r.GetComponent<Image>().sprite.name));
        }
    }

    [Fact]
    public void OrderFormFillsChecksTheAddressAndSwapsWithTheTradeRecord()
    {
        using (var scene = Hall("order", out var hall))
        {
            hall.SellPlant.onClick.Invoke();
            var order = Object.FindObjectOfType<OrderFormInfoPanelView>();
            Assert.True(order.Content.gameObject.activeSelf);
            // The order list is filled as soon as the panel opens, with between 5 and 14 visible
            // rows.
            Assert.InRange(Shown(order.Content).Count, 5, 14);
            Assert.StartsWith("西红柿", TextAt(Shown(order.Content)[0], "BG/Name"));

            order.AddressBtn.onClick.Invoke();
            Assert.False(order.OrderPanel.activeSelf);
            Assert.True(order.AddressPanel.activeSelf);
            var forms = new[]
            {
                ("12345678901", "12345", "12345", "输入名字长度不符合规范"),
                ("1234567890", "1234", "12345", "输入地址长度不符合规范"),
                ("1", "12345", "123456789012", "输入电话长度不符合规范"),
                ("1234567890", "12345", "12345678901", "发送当前用户收获信息"),
            };
            // Each form must add exactly one log line with its own text. The first three each
            // break one length rule: an 11-character name, then a 4-character address, then a
            // 12-digit phone. The last form, with a 10-character name, a 5-character address and
            // an 11-digit phone, passes every rule.
            foreach (var (name, address, phone, log) in forms)
            {
                int before = scene.Count(log);
                order.Name.text = name;
                order.Address.text = address;
                order.PhoneNumber.text = phone;
                order.ConfirmAddress.onClick.Invoke();
                Assert.Equal(before + 1, scene.Count(log));
            }
            // Leaving the address panel brings the order panel back.
            order.QuitAddress.onClick.Invoke();
            Assert.True(order.OrderPanel.activeSelf);
            Assert.False(order.AddressPanel.activeSelf);

            // The record panel replaces the order form and sits under the CashOut parent.
            order.RecordBtn.onClick.Invoke();
            Assert.False(order.gameObject.activeSelf);
            var record = Object.FindObjectOfType<OrderFormRecordPanelView>();
            Assert.Equal("CashOut", record.transform.parent.name);
            var rows = Shown(record.Content);
            // Either rows are shown and the no-record notice is hidden, or the notice alone is
            // shown.
            Assert.True(rows.Count > 0 ? record.Content.gameObject.activeSelf && !record.NoRecord.activeSelf : record.NoRecord.activeSelf);
            Assert.All(rows, r => Assert.Equal("提现成功", TextAt(r, "BG/Result")));

            // Closing the record panel brings the order form back. No exception may appear in the
            // log during the whole exchange.
            record.QuitBtn.onClick.Invoke();
            Assert.False(record.gameObject.activeSelf);
            Assert.True(order.gameObject.activeSelf);
            Assert.Equal(0, scene.Count("Exception"));
        }
    }

    [Fact]
    public void DailyQuestButtonOpensThePanelAndFillsItFromTheProgressReply()
    {
        using (var scene = Hall("daily", out var hall))
        {
            var replies = Counter(FarmEventType.DailyQuestGetProgressSuccess);
            hall.DailyQuestBtn.onClick.Invoke();
            var quests = Object.FindObjectOfType<DailyQuestInfoPanelView>();
            Assert.Equal("CashOut", quests.transform.parent.name);
            // The progress reply is counted right after the click, without running frames, so the
            // panel fills during the click itself.
            Assert.Equal(1, replies());
            Assert.True(quests.QuestContent.gameObject.activeSelf);
            var rows = Shown(quests.QuestContent);
            Assert.InRange(rows.Count, 3, 7);
            Assert.All(rows, r => Assert.StartsWith("每日任务", TextAt(r, "BG/QuestInfo")));
            Assert.Matches(@"^\d/\d$", TextAt(rows[0], "BG/ProgressText"));

            quests.QuitBtn.onClick.Invoke();
            Assert.False(quests.gameObject.activeSelf);
            // Reopening the panel asks for progress again, so the reply count reaches two.
            hall.DailyQuestBtn.onClick.Invoke();
            Assert.True(quests.gameObject.activeSelf);
            Assert.Equal(2, replies());
        }
    }

    [Fact]
    public void CalendarAndFertilizerButtonsOpenTheirPanelsFilledFromTheReplies()
    {
        using (var scene = Hall("calendar", out var hall))
        {
            var checkins = Counter(FarmEventType.CalenderGetCheckInProgressSuccess);
            hall.CalenderBtn.onClick.Invoke();
            var calendar = Object.FindObjectOfType<CalenderInfoPanelView>();
            Assert.Equal("CashOut", calendar.transform.parent.name);
            Assert.Equal(1, checkins());
            Assert.Matches(@"^\d$", calendar.DayCount.text);
            Assert.StartsWith("签到进度", calendar.Info.text);
            // The sixth entry in the reward list is checked for its sign-in label.
            Assert.StartsWith("签到", TextAt(calendar.RewardList.GetChild(5), "Info"));

            var boosters = Counter(FarmEventType.BoosterGetQuestComplete);
            hall.FertilizerBtn.onClick.Invoke();
            var fertilizer = Object.FindObjectOfType<FertilizerInfoPanelView>();
            Assert.Equal("CashOut", fertilizer.transform.parent.name);
            Assert.Equal(1, boosters());
            var rows = Shown(fertilizer.QuestList);
            Assert.InRange(rows.Count, 2, 9);
            Assert.All(rows, r => Assert.StartsWith("惊喜任务", TextAt(r, "BG/QuestInfoFirst")));
            // Each quest's state text must be one of three known labels.
            Assert.All(rows, r => Assert.Contains(r.Find("BG/QuestState").GetChild(0).GetComponent<Text>().text, new[] {"去完成", "立即领取", "已完成"}));
        }
    }

    [Fact]
    public void LotterySpinGoesRoundTheEightCellsStopsOnTheDrawnCellTenTimesAndClosingHidesTheNativeAd()
    {
        using (var scene = Hall("lottery", out var hall))
        {
            hall.InviteFriendBtn.onClick.Invoke();
            var lottery = Object.FindObjectOfType<LotteryPanelView>();
            var ads = Object.FindObjectOfType<DemoAdsView>();
            // The spin button is enabled before the first spin and disabled while the wheel turns.
            Assert.True(lottery.ChouJiangBtn.enabled);
            for (int i = 0; i < 6; i++)
            {
                Assert.StartsWith("测试奖励", TextAt(lottery.RewardList.GetChild(i), "Name"));
                Assert.Matches(@"^\d+/\d+$", TextAt(lottery.RewardList.GetChild(i), "Progress"));
            }
            Assert.False(lottery.GetRewardPanel.activeSelf);

            lottery.ChouJiangBtn.onClick.Invoke();
            Assert.False(lottery.ChouJiangBtn.enabled);
            var cells = new HashSet<string>();
            // Polls every 0.02 seconds and records the cell holding the reward circle at each
            // step. The first spin must pass through all eight cells before the reward panel
            // opens.
            Assert.True(scene.RunUntil(() =>
            {
                cells.Add(lottery.RewardCircle.parent.name);
                return lottery.GetRewardPanel.activeSelf;
            }, 0.02f));
            Assert.Equal(new[] {"1", "2", "3", "4", "5", "6", "7", "8"}, cells.OrderBy(c => c));
            Assert.True(lottery.ChouJiangBtn.enabled);
            Assert.Equal("测试奖励内容", TextAt(lottery.GetRewardPanel.transform, "BG/Info"));
            // A native ad shows alongside the reward panel and hides when the panel is closed.
            Assert.True(ads.NativeAd.activeSelf);

            lottery.CloseGetRewardBtn.onClick.Invoke();
            Assert.False(lottery.GetRewardPanel.activeSelf);
            Assert.False(ads.NativeAd.activeSelf);

            // Each further spin starts where the last one stopped and stops on the cell it drew; the tenth is the last.
            for (int seed = 2; seed <= 10; seed++)
            {
                // Range(1, 9) gives a value from 1 to 8, one per cell. Reseeding before the click
                // lets the test expect the spin to stop on the cell just read.
                Random.InitState(seed);
                string drawn = Random.Range(1, 9).ToString();
                Random.InitState(seed);
                lottery.ChouJiangBtn.onClick.Invoke();
                Assert.True(scene.RunUntil(() => lottery.GetRewardPanel.activeSelf, 0.05f));
                Assert.Equal(drawn, lottery.RewardCircle.parent.name);
                lottery.CloseGetRewardBtn.onClick.Invoke();
            }
            // The eleventh spin has no draws left. It logs the not-enough notice once and leaves
            // the button enabled.
            lottery.ChouJiangBtn.onClick.Invoke();
            Assert.Equal(1, scene.Count("抽奖次数不足"));
            Assert.True(lottery.ChouJiangBtn.enabled);
            Assert.Equal(0, scene.Count("Exception"));
        }
    }

    [Fact]
    public void StealPanelAsksForTheListOnOpenAndRefreshAndForTheRecords()
    {
        using (var scene = Hall("steal", out var hall))
        {
            var lists = Counter(FarmEventType.StealGetStealListSuccess);
            var records = Counter(FarmEventType.StealGetRecordSuccess);
            hall.TouCai.onClick.Invoke();
            var steal = Object.FindObjectOfType<StealPanelView>();
            // Opening the steal panel requests the list once and fills its five rows.
            Assert.Equal(1, lists());
            for (int i = 0; i < 5; i++)
            {
                Assert.StartsWith("测试用偷菜数据", TextAt(steal.Bottom.GetChild(i), "Name"));
            }

            // Refreshing requests the list again. The records are requested only when their button
            // is pressed.
            steal.GetNewlist.onClick.Invoke();
            Assert.Equal(2, lists());
            Assert.Equal(0, records());
            steal.RecordBtn.onClick.Invoke();
            Assert.Equal(1, records());
            var rows = steal.RecordContent.Cast<Transform>().Where(t => t.gameObject.activeSelf).ToList();
            // The no-record notice shows exactly when there are no record rows.
            Assert.Equal(rows.Count == 0, steal.NoRecordNotice.activeSelf);
            Assert.All(rows, r => Assert.StartsWith("测试用户", TextAt(r, "Name")));

            // A row that failed and now succeeded shows its whole result again.
            string StateOf(int row)
            {
                var state = steal.Bottom.GetChild(row).Find("Name/State");
                // Returns null when the state label is hidden, so rows with no result do not match
                // either state.
                return state.gameObject.activeSelf ? state.GetComponent<Text>().text : null;
            }
            int recovered = 0;
            // Up to 100 refreshes, looking for a row that showed the failed state and shows the
            // success state after the next refresh. Such a row must also show its first result
            // entry.
            for (int n = 0; n < 100 && recovered == 0; n++)
            {
                var failed = Enumerable.Range(0, 5).Where(r => StateOf(r) == "偷菜失败").ToList();
                steal.GetNewlist.onClick.Invoke();
                foreach (int r in failed.Where(r => StateOf(r) == "偷菜成功"))
                {
                    Assert.True(steal.Bottom.GetChild(r).Find("Result").GetChild(0).gameObject.activeSelf);
                    recovered++;
                }
            }
            Assert.True(recovered > 0);
        }
    }

    [Fact]
    public void ChestAndTransportCarRewardsComeAfterTheRewardedAd()
    {
        using (var scene = Hall("chest", out var hall))
        {
            var ads = Object.FindObjectOfType<DemoAdsView>();
            var chestRewards = Counter(FarmEventType.HallGetChestRewardComplete);
            var carRewards = Counter(FarmEventType.HallGetTransportCarRewardComplete);

            hall.ChestBtn.onClick.Invoke();
            var chest = Object.FindObjectOfType<ChestInfoPanelView>();
            // The chest panel opens under InfoPanels and shows a native ad right away.
            Assert.Equal("InfoPanels", chest.transform.parent.name);
            Assert.True(ads.NativeAd.activeSelf);
            chest.GetRewardBtn.onClick.Invoke();
            Assert.True(ads.Rewarded.activeSelf);
            // The reward click starts the rewarded ad. After 1.5 seconds nothing has been granted
            // yet, and the reward request goes out only once the ad has granted.
            scene.Run(1.5f);
            Assert.Equal(0, chestRewards());
            Assert.True(scene.RunUntil(() => chestRewards() == 1));
            Assert.Equal(1, scene.Count("msgtype=hall_getChestReward"));
            // The chest adds 50 coins, taking the balance from 100 to 150.
            Assert.Equal("150", hall.CoinCount.text);
            chest.QuitBtn.onClick.Invoke();
            Assert.False(chest.gameObject.activeSelf);
            Assert.False(ads.NativeAd.activeSelf);

            hall.TransportCarBtn.onClick.Invoke();
            var car = Object.FindObjectOfType<TransportCarInfoPanelView>();
            Assert.Equal("InfoPanels", car.transform.parent.name);
            car.GetRewardBtn.onClick.Invoke();
            scene.Run(1.5f);
            Assert.Equal(0, carRewards());
            Assert.True(scene.RunUntil(() => carRewards() == 1));
            Assert.Equal(1, scene.Count("msgtype=hall_getTransportCarReward"));
            // The car adds 30 coins, taking the balance from 150 to 180, while the chest reward
            // count stays at one.
            Assert.Equal("180", hall.CoinCount.text);
            Assert.Equal(1, chestRewards());
            car.QuitBtn.onClick.Invoke();
            Assert.False(car.gameObject.activeSelf);
        }
    }

    [Fact]
    public void DemoAdsCountDownGrantAfterTheShowTimeAndHideWhileNoopGrantsAtOnce()
    {
        using (var scene = new Scene(fixture, "ads", "AppContextView", "DemoAdsView"))
        {
            var ads = StrangeIocUtils.GetInstance<AdsServiceLike>();
            // The demo and DemoAdsView context binds the demo ad service.
            Assert.IsType<DemoAdsService>(ads);
            var view = Object.FindObjectOfType<DemoAdsView>();
            Assert.False(view.Rewarded.activeSelf);
            int granted = 0;
            float start = Time.time;
            ads.ShowRewarded(EventSource.WatchAdGetGift, () => granted++);
            Assert.True(view.Rewarded.activeSelf);
            // The countdown reads 2 when the ad opens and 1 after 1.5 seconds, with no grant yet.
            Assert.Equal("2", view.CountDownText.text);
            scene.Run(1.5f, 0.05f);
            Assert.Equal("1", view.CountDownText.text);
            Assert.Equal(0, granted);
            Assert.True(scene.RunUntil(() => granted == 1, 0.05f));
            // The grant fires within 0.2 seconds after RewardedShowTime, and the ad view stays
            // visible after it.
            Assert.InRange(Time.time - start, DemoAdsService.RewardedShowTime, DemoAdsService.RewardedShowTime + 0.2f);
            Assert.True(view.Rewarded.activeSelf);
            Assert.True(scene.RunUntil(() => !view.Rewarded.activeSelf, 0.05f));
            // The view hides about one second after the grant, and the callback still runs only
            // once.
            Assert.InRange(Time.time - start, DemoAdsService.RewardedShowTime + 1, DemoAdsService.RewardedShowTime + 1.2f);
            Assert.Equal(1, granted);
        }

        int noop = 0;
        // The no-op service runs the callback at once, during the call itself.
        new NoopAdsService().ShowRewarded(EventSource.WatchAdGetGift, () => noop++);
        Assert.Equal(1, noop);
    }

    [Fact]
    public void AdsCfgTakesTheDemoServiceOnlyWhereTheProviderTypeIsDemo()
    {
        var multi = JsonMapper.ToObject(Resources.Load<TextAsset>("Config/AppMulti").text);
        // Builds an environment from the named AppMulti sections, copying each value as a string.
        // Each later section is added with AddFirst, in front of those added before it. The chosen
        // service is whatever AdsCfg sets after Initialize.
        AdsServiceLike Chosen(params string[] sections)
        {
            var env = new StandardEnvironment();
            foreach (var section in sections)
            {
                var map = new Dictionary<string, string>();
                foreach (string key in multi[section].Keys)
                {
                    map[key] = multi[section][key].ToString();
                }
                env.propertySources.AddFirst(new MapPropertySource(section, map));
            }
            var cfg = new AdsCfg {env = env};
            cfg.Initialize();
            return cfg.adsService;
        }

        // The default section alone gives the no-op service. Adding the Development, debug and
        // demo sections gives the demo one.
        Assert.IsType<NoopAdsService>(Chosen("default"));
        Assert.IsType<DemoAdsService>(Chosen("default", "Development", "debug", "demo"));
    }

    [Fact]
    public void SdkReportsTheGameStartAndTheAdsEventsToTheServer()
    {
        using (var scene = Hall("sdk", out var hall))
        {
            var app = StrangeIocUtils.GetInstance<AppProperties>();
            // The login report carries the platform and the version name. It must show up exactly
            // once in a successful response.
            string login = "\"type\":\"system_clientReport\",\"data\":{\"key\":\"login\",\"value\":\"" + app.runtimePlatform + "\",\"value2\":\"" + app.versionName + "\"";
            Assert.True(scene.RunUntil(() => scene.Count("Response: 200 -- [{" + login) == 1));

            // A rewarded ad with no callback still sends an ads report naming its show type,
            // action and event source.
            StrangeIocUtils.GetInstance<AdsServiceLike>().ShowRewarded(EventSource.WatchAdGetGift, null);
            string ads = "\"type\":\"system_clientReport\",\"data\":{\"key\":\"ads\",\"value\":\"RewardedVideo\",\"value2\":\"Rewarded\",\"value3\":\"WatchAdGetGift\"";
            Assert.True(scene.RunUntil(() => scene.Count("Response: 200 -- [{" + ads) == 1));
            // A native ad event dispatched with no source is reported with value3 set to null.
            StrangeIocUtils.GetContextDispatcher().Dispatch(FarmEventType.AdsCommonEvent, new AdsEvent(null, AdsShowType.NativeAd, AdsActionType.Shown));
            Assert.True(scene.RunUntil(() => scene.Count("Response: 200 -- [{\"type\":\"system_clientReport\",\"data\":{\"key\":\"ads\",\"value\":\"NativeAd\",\"value2\":\"Shown\",\"value3\":null") == 1));
            // These later reports must not repeat the login report.
            Assert.Equal(1, scene.Count("Response: 200 -- [{" + login));
        }
    }

    [Fact]
    public void CoinTextFollowsEveryPlayerInfoUpdate()
    {
        using (var scene = Hall("coins", out var hall))
        {
            var messages = StrangeIocUtils.GetInstance<IMessageDispatcher>();
            var update = new ScUserNotifyPropertyUpdated {properties = new List<PsUserNotifyPropertyItem> {new PsUserNotifyPropertyItem {propDefId = PropId.Coin, value = 250}}};
            // A property update dispatched for the coin item changes the coin text right away,
            // without running frames.
            messages.Dispatch(FarmMessageType.user_notifyPropertyUpdated, update);
            Assert.Equal("250", hall.CoinCount.text);

            Assert.Equal(0, scene.Count("Exception"));
        }
    }
}
