/*
 * Drives the farm plots in the hall through button clicks and checks three things: each plot's
 * state, the notices it shows, and the requests written to the scene log. Hall builds a scene for
 * a named account and waits until the plot list has set plot 1 to a real state. Plot looks each
 * plot up afresh under the hall's parent, so the helpers always read the live view. Plant opens a
 * plot's panel, pays with coins and waits for the plot to start working. Tick advances whole
 * seconds frame by frame, so countdowns can be checked to the second.
 */
using TimeSpan = System.TimeSpan;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The hall's plots: the list, plant, countdown, harvest, unlock, repair and both speed-ups, each
/// by clicks on the hall with the server stand-in answering.
/// </summary>
[Collection("game")]
public class FarmlandTests
{
    /// <summary>
    /// Shared game host, given to every test in the "game" collection.
    /// </summary>
    private readonly GameFixture fixture;

    public FarmlandTests(GameFixture fixture)
    {
        this.fixture = fixture;
    }

    /// <summary>A hall with a fresh account (one per prefs name), once the plot list has arrived.</summary>
    private Scene Hall(string prefs)
    {
        var scene = new Scene(fixture, prefs, "AppContextView", "DemoAdsView");
        // Plot 1 leaving NONE is the sign that the plot list reply has reached the views, and
        // every test reads plot states only after that.
        Assert.True(scene.RunUntil(() => Plot(1) != null && Plot(1).farmland.stateCode != (int) FarmlandState.NONE));
        return scene;
    }

    private static FarmlandPlantView Plot(int id)
    {
        var hall = Object.FindObjectOfType<TinyFarmUIMainView>();
        // Returns null until the hall exists and has the plot, which lets RunUntil poll this
        // helper before the hall has loaded.
        var plot = hall == null ? null : hall.transform.parent.Find("Farmlands/Farmland" + id);
        return plot == null ? null : plot.GetComponent<FarmlandPlantView>();
    }

    private static FarmlandState State(int id)
    {
        return (FarmlandState) Plot(id).farmland.stateCode;
    }

    private static void Click(Button button)
    {
        button.onClick.Invoke();
    }

    private static string Coins()
    {
        return Object.FindObjectOfType<TinyFarmUIMainView>().CoinCount.text;
    }

    private static Player Player()
    {
        return StrangeIocUtils.GetInstance<PlayerManager>().player;
    }

    private static bool AdShowing()
    {
        return Object.FindObjectOfType<DemoAdsView>().Rewarded.activeSelf;
    }

    /// <summary>Frames of one second each: one TimeMeterView tick apiece.</summary>
    private static void Tick(int seconds)
    {
        // Each iteration runs a single one-second frame rather than one long frame, so a countdown
        // that moves once per frame loses exactly one second per iteration.
        for (int i = 0; i < seconds; i++)
        {
            EngineHost.Frame(1f);
        }
    }

    /// <summary>Plants with coins through the plot's plant panel.</summary>
    private static void Plant(Scene scene, int id)
    {
        // Clicking an idle plot opens the plant panel; the produce button then pays with coins.
        Click(Plot(id).ClickBtn);
        Click(Object.FindObjectOfType<PlantPlantInfoPanelView>().ProduceBtn);
        Assert.True(scene.RunUntil(() => Plot(id).farmland.isWorking));
    }

    [Fact]
    public void TheListReachesTheManagerAndEachPlotShowsItsState()
    {
        using (var scene = Hall("farm-list"))
        {
            // Plots 1 to 3 start idle, plot 4 is locked with a cost of 50, and plot 5 has no state
            // yet, so it cannot be clicked.
            Assert.Equal(FarmlandState.IDLE, State(1));
            Assert.True(Plot(1).PlantNotice.activeSelf);
            Assert.Equal(FarmlandState.LOCKED, State(4));
            Assert.True(Plot(4).LockedNotice.activeSelf);
            Assert.Equal("50", Plot(4).LockedNotice.transform.Find("GoldCost").GetComponent<Text>().text);
            Assert.Equal(FarmlandState.NONE, State(5));
            Assert.False(Plot(5).ClickBtn.enabled);
            // The plot planted here is checked again after the hall is opened a second time with
            // the same prefs name.
            Plant(scene, 3);
        }

        // Back in the hall, the list shows the plot still growing, with its time left and bar.
        using (var scene = Hall("farm-list"))
        {
            // The same prefs name reopens the same account, so plot 3's growth comes back from the
            // server's list rather than from the earlier scene.
            Assert.Equal(FarmlandState.HEALTHY_WORKING, State(3));
            Assert.True(Plot(3).SpreadManureNotice.activeSelf);
            Assert.True(Plot(3).RemainTimePar.gameObject.activeSelf);
            // Plot 3 takes five minutes to grow. The remaining time is either the full 00:05:00 or
            // a few seconds less, depending on how much time passed between the two scenes.
            Assert.Matches("00:0(4:5.|5:00)", Plot(3).RemainTimeText.text);
            // Only a few seconds of the five minutes have passed, so the bar is still near empty.
            Assert.InRange(Plot(3).GrowingSliderBar.fillAmount, 0f, 0.05f);
        }
    }

    [Fact]
    public void PlantPaysCoinsOrWatchesTheAdThenCountsDownAndClosesThePanel()
    {
        using (var scene = Hall("farm-plant"))
        {
            Click(Plot(1).ClickBtn);
            var panel = Object.FindObjectOfType<PlantPlantInfoPanelView>();
            Assert.True(panel.gameObject.activeSelf);
            // Plot 1 costs 10 coins, so the starting 100 coins become 90 once the reply arrives.
            Assert.Equal("10", panel.CoinCost.text);
            Click(panel.ProduceBtn);
            Assert.True(scene.RunUntil(() => State(1) == FarmlandState.HEALTHY_WORKING));
            Assert.False(panel.gameObject.activeSelf);
            // Price type 2001 marks a coin payment, and exactly one plant request for plot 1 must
            // carry it.
            Assert.Equal(1, scene.Count("\"farmlandDefId\":1,\"priceType\":2001"));
            Assert.True(scene.RunUntil(() => Coins() == "90"));
            // Plot 1 grows in 30 seconds. Depending on when the reply arrived, the countdown reads
            // 30 or 29.
            Assert.Matches("00:00:(30|29)", Plot(1).RemainTimeText.text);

            // Plot 3 costs 30 coins, but it is planted through the ad button instead.
            Click(Plot(3).ClickBtn);
            Assert.Equal("30", panel.CoinCost.text);
            Click(panel.ADProduceBtn);
            // The plant request with price type 3001 waits for the rewarded ad to finish. Right
            // after the click, the ad is showing and nothing has been sent.
            scene.Run(1f);
            Assert.True(AdShowing());
            Assert.Equal(0, scene.Count("priceType\":3001"));
            Assert.True(scene.RunUntil(() => State(3) == FarmlandState.HEALTHY_WORKING));
            // Once the ad has granted, a single 3001 request plants plot 3 and no coins are spent,
            // so the balance stays at 90.
            Assert.Equal(1, scene.Count("\"farmlandDefId\":3,\"priceType\":3001"));
            Assert.False(panel.gameObject.activeSelf);
            Assert.Equal("90", Coins());
        }
    }

    [Fact]
    public void EachSecondTicksEveryPlotAHealthyOneEndsDoneAWeakOneTroubledWhileTheServerKeepsItsClock()
    {
        using (var scene = Hall("farm-countdown"))
        {
            // Plot 2 is planted the same way as plot 1 but starts weak, so its countdown ends in a
            // different state.
            Plant(scene, 1);
            Plant(scene, 2);
            Assert.Equal(FarmlandState.WEAK_WORKING, State(2));
            // Baseline for the farmland requests. The countdown that follows must not add any,
            // because the ticking happens only on the client.
            int requests = scene.Count("msgtype=farmland");
            var left1 = TimeSpan.Parse(Plot(1).RemainTimeText.text);
            var left2 = TimeSpan.Parse(Plot(2).RemainTimeText.text);

            Tick(10);
            Assert.Equal(left1 - TimeSpan.FromSeconds(10), TimeSpan.Parse(Plot(1).RemainTimeText.text));
            Assert.Equal(left2 - TimeSpan.FromSeconds(10), TimeSpan.Parse(Plot(2).RemainTimeText.text));
            // After 10 of plot 1's 30 seconds, the bar is a third full: 10 / 30 ≈ 0.333.
            Assert.InRange(Plot(1).GrowingSliderBar.fillAmount, 0.33f, 0.37f);
            Tick(20);
            // After 30 ticks in all, plot 1's countdown reaches zero. Its state turns to done, the
            // harvest notice appears and the time display hides.
            Assert.Equal(FarmlandState.WORK_DONE, State(1));
            Assert.True(Plot(1).HarvestNotice.activeSelf);
            Assert.False(Plot(1).RemainTimePar.gameObject.activeSelf);
            // Plot 2 has more time left than plot 1 and is still working when plot 1 finishes.
            Assert.Equal(FarmlandState.WEAK_WORKING, State(2));
            Tick(90);
            // After 120 ticks in all, plot 2's countdown has run out, and a weak plot ends
            // troubled rather than done.
            Assert.Equal(FarmlandState.TROUBLED, State(2));
            Assert.True(Plot(2).SickNotice.activeSelf);
            Assert.Equal(requests, scene.Count("msgtype=farmland"));
        }
    }

    [Fact]
    public void HarvestAddsCoinsAndThePlantAndCoinsFlyAway()
    {
        using (var scene = Hall("farm-harvest"))
        {
            Plant(scene, 1);
            // Clicking a healthy working plot speeds it up; the state reaches done without waiting
            // out the countdown.
            Click(Plot(1).ClickBtn);
            Assert.True(scene.RunUntil(() => State(1) == FarmlandState.WORK_DONE));

            // Clicking a done plot harvests it. The plot returns to idle, and the 90 coins left
            // after planting rise to 115.
            Click(Plot(1).ClickBtn);
            Assert.True(scene.RunUntil(() => State(1) == FarmlandState.IDLE));
            Assert.True(scene.RunUntil(() => Coins() == "115"));
            Assert.NotNull(scene.Find("PlantPrefab(Clone)"));
            // The coin effect appears after the plant effect. Polling every 0.02 seconds catches
            // it before it flies away.
            Assert.True(scene.RunUntil(() => scene.Find("CoinPrefab(Clone)") != null, 0.02f));
            Assert.True(Plot(1).PlantNotice.activeSelf);
            // Three seconds are enough for both effects to finish and remove their clones.
            scene.Run(3f);
            Assert.Null(scene.Find("PlantPrefab(Clone)"));
            Assert.Null(scene.Find("CoinPrefab(Clone)"));
        }
    }

    [Fact]
    public void UnlockPaysAndAsksForTheListAgainButTooFewCoinsOnlyShowTheNotice()
    {
        using (var scene = Hall("farm-unlock"))
        {
            // Plot 4 is locked and costs 50. Plot 5 turns from NONE to LOCKED only after the list
            // is requested again following the unlock, so the test waits on that.
            Click(Plot(4).ClickBtn);
            Assert.True(scene.RunUntil(() => State(5) == FarmlandState.LOCKED));
            Assert.Equal(FarmlandState.IDLE, State(4));
            Assert.Equal(1, scene.Count("msgtype=farmland_getFarmlandList"));
            Assert.Equal("50", Coins());
            // The new list gives plot 5 an unlock cost of 200, more than the 50 coins left after
            // paying for plot 4.
            Assert.Equal("200", Plot(5).LockedNotice.transform.Find("GoldCost").GetComponent<Text>().text);

            // With 50 coins against a cost of 200, the click only shows the too-few-coins notice.
            // It sends no unlock request, so the count stays at one.
            Click(Plot(5).ClickBtn);
            scene.Run(1f);
            Assert.Equal("金币不足哦~", scene.Find("FarmLandNotice(Clone)").transform.Find("BG/Notice").GetComponent<Text>().text);
            Assert.Equal(1, scene.Count("msgtype=farmland_unlock"));
            Assert.Equal(FarmlandState.LOCKED, State(5));
        }
    }

    [Fact]
    public void ATroubledPlotOpensTheGovernPanelWhoseButtonRepairsAfterTheAd()
    {
        using (var scene = Hall("farm-repair"))
        {
            // Plot 2 grows weak, so the speed-up click below leaves it troubled instead of done.
            Plant(scene, 2);
            Click(Plot(2).ClickBtn);
            Assert.True(scene.RunUntil(() => State(2) == FarmlandState.TROUBLED));

            // A troubled plot opens the govern panel instead of speeding up.
            Click(Plot(2).ClickBtn);
            var panel = Object.FindObjectOfType<GovernInfoPanelView>();
            Assert.True(panel.gameObject.activeSelf);
            Click(panel.ADGovernBtn);
            scene.Run(1f);
            Assert.True(AdShowing());
            // The repair request is held until the rewarded ad grants. Once the ad grants, the
            // plot goes straight to done with the harvest notice showing.
            Assert.Equal(0, scene.Count("msgtype=farmland_repair"));
            Assert.True(scene.RunUntil(() => State(2) == FarmlandState.WORK_DONE));
            Assert.False(panel.gameObject.activeSelf);
            Assert.True(Plot(2).HarvestNotice.activeSelf);
        }
    }

    [Fact]
    public void SpeedUpUsesEnergyAndWithoutEnergyTheAdPanelSends3001()
    {
        using (var scene = Hall("farm-speedup"))
        {
            // Each round spends one energy on a speed-up with price type 2002, then harvests so
            // the plot is idle again. The loop ends when energy reaches zero.
            while (Player().energy > 0)
            {
                Plant(scene, 1);
                int energy = Player().energy;
                Click(Plot(1).ClickBtn);
                Assert.True(scene.RunUntil(() => State(1) == FarmlandState.WORK_DONE && Player().energy == energy - 1));
                Click(Plot(1).ClickBtn);
                Assert.True(scene.RunUntil(() => State(1) == FarmlandState.IDLE));
            }
            // Five rounds ran, so the account began with five energy.
            Assert.Equal(5, scene.Count("\"farmlandDefId\":1,\"priceType\":2002"));
            // While energy was left, no speed-up panel was ever created.
            Assert.Null(Object.FindObjectOfType<GrowingSpeedUPInfoPanelView>());

            Plant(scene, 1);
            // With no energy, clicking a growing plot opens the speed-up panel. Its button plays
            // an ad first and sends price type 3001 only after the ad grants.
            Click(Plot(1).ClickBtn);
            var panel = Object.FindObjectOfType<GrowingSpeedUPInfoPanelView>();
            Assert.True(panel.gameObject.activeSelf);
            Click(panel.ConfrimSpeedUpBtn);
            scene.Run(1f);
            Assert.True(AdShowing());
            Assert.Equal(0, scene.Count("priceType\":3001"));
            Assert.True(scene.RunUntil(() => State(1) == FarmlandState.WORK_DONE));
            Assert.Equal(1, scene.Count("\"farmlandDefId\":1,\"priceType\":3001"));
            // Six speed-up requests in all: five paid with energy and one through the ad.
            Assert.Equal(6, scene.Count("msgtype=farmland_speedUp"));
            Assert.False(panel.gameObject.activeSelf);
            Assert.True(scene.RunUntil(() => Player().singleEnergyRemain == 9));
        }
    }

    [Fact]
    public void GlobalSpeedUpAfterTheAdSpeedsUpEveryPlotUntilNoUsesAreLeft()
    {
        using (var scene = Hall("farm-global"))
        {
            // Plots 2 and 3 are planted so the global speed-up has two working plots to act on.
            Plant(scene, 2);
            Plant(scene, 3);
            // The options reply sets the global speed-up to 3600 seconds, which is 3600 / 60 = 60
            // minutes, the number shown in the panel's info text.
            Assert.True(scene.RunUntil(() => GameDefManager.Instance.gameOptions.GlobalSpeedUpTime == 3600));
            var hall = Object.FindObjectOfType<TinyFarmUIMainView>();
            Click(hall.DaoCaoRen);
            var panel = Object.FindObjectOfType<GlobalSpeedUPInfoPanelView>();
            Assert.True(panel.gameObject.activeSelf);
            Assert.Equal("今天剩余3次", panel.RemianCount.text);
            Assert.Equal("使用后立减60分钟", panel.Info.text);
            Click(panel.GetRewardBtn);
            scene.Run(1f);
            Assert.True(AdShowing());
            // Sixty minutes is more than plot 3's five-minute countdown, so plot 3 ends done,
            // while weak plot 2 ends troubled.
            Assert.True(scene.RunUntil(() => State(3) == FarmlandState.WORK_DONE));
            Assert.Equal(FarmlandState.TROUBLED, State(2));
            Assert.False(panel.gameObject.activeSelf);

            // The first use happened above, so two of the three daily uses remain. Each round
            // waits for the count to drop and the ad to close before using another.
            for (int left = 2; left > 0; left--)
            {
                Assert.True(scene.RunUntil(() => Player().globalEnergyRemain == left && !AdShowing()));
                Click(hall.DaoCaoRen);
                Click(panel.GetRewardBtn);
            }
            Assert.True(scene.RunUntil(() => Player().globalEnergyRemain == 0 && !AdShowing()));
            Click(hall.DaoCaoRen);
            // With no uses left, the panel shows a count of zero. Its button now plays no ad and
            // shows a notice instead.
            Assert.Equal("今天剩余0次", panel.RemianCount.text);
            Click(panel.GetRewardBtn);
            scene.Run(1f);
            Assert.False(AdShowing());
            Assert.Equal("全体加速可用次数不足~", scene.Find("FarmLandNotice(Clone)").transform.Find("BG/Notice").GetComponent<Text>().text);
            // Three global speed-up requests went out, one for each daily use; the fourth click
            // sent none.
            Assert.Equal(3, scene.Count("msgtype=farmland_speedUpAll"));
        }
    }
}
