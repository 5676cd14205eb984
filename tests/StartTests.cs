/*
 * xUnit tests that start the farm game inside a Scene built from the shared GameFixture, advance
 * it frame by frame until a condition holds, then check PlayerPrefs, AccessTokenHolder, counts of
 * logged lines and live UI objects. Some tests open two scenes one after the other and rely on
 * PlayerPrefs surviving between them. The "game" collection makes the tests share one fixture and
 * keeps them from running in parallel with each other.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The farm game's start from AppContextView: sign-in, keep-alive and options, server errors,
/// player data, device login.
/// </summary>
[Collection("game")]
public class StartTests
{
    /// <summary>
    /// Supplied by xUnit for the "game" collection and handed to every Scene this class creates.
    /// </summary>
    private readonly GameFixture fixture;

    public StartTests(GameFixture fixture)
    {
        this.fixture = fixture;
    }

    /// <summary>
    /// The scene argument is not used; the lookup searches every loaded object and succeeds only
    /// once the hall's coin label reads exactly "100".
    /// </summary>
    private static bool HallShowsCoins(Scene scene)
    {
        var hall = Object.FindObjectOfType<TinyFarmUIMainView>();
        return hall != null && hall.CoinCount.text == "100";
    }

    [Fact]
    public void StartSignsInWithTheStoredDeviceGuidAndOpensTheHall()
    {
        // Both values are declared outside the first scene so the second scene can check that the
        // stored guid and token are reused, not regenerated.
        string guid;
        string token;
        using (var scene = new Scene(fixture, "start", "AppContextView", "DemoAdsView"))
        {
            Assert.True(scene.RunUntil(() => HallShowsCoins(scene)));
            guid = PlayerPrefs.GetString("AccountManager.LocalDeviceGuid");
            token = PlayerPrefs.GetString("AccountManager.LocalAccessToken");
            // The stored guid is the device identifier, an underscore, then some suffix.
            Assert.StartsWith(SystemInfo.deviceUniqueIdentifier + "_", guid);
            Assert.False(string.IsNullOrEmpty(token));
            Assert.Equal(token, AccessTokenHolder.accessToken);
            Assert.Equal(1, scene.Count("StartCommand Execute start"));
            Assert.Equal(1, scene.Count("msgtype=user_enterGame"));
            Assert.Equal(0, scene.Count("Exception"));
        }

        // A second start with PlayerPrefs kept from the first one.
        using (var scene = new Scene(fixture, "start", "AppContextView", "DemoAdsView"))
        {
            Assert.True(scene.RunUntil(() => HallShowsCoins(scene)));
            Assert.Equal(guid, PlayerPrefs.GetString("AccountManager.LocalDeviceGuid"));
            Assert.Equal(token, AccessTokenHolder.accessToken);
        }
    }

    [Fact]
    public void OptionsComeOnTheFirstTickAndKeepAliveAtTenThenEverySixtySeconds()
    {
        using (var scene = new Scene(fixture, "keepalive", "AppContextView"))
        {
            // The default is 1800 before the server options arrive; once they are applied it
            // becomes 3600.
            Assert.Equal(1800, GameDefManager.Instance.gameOptions.GlobalSpeedUpTime);
            Assert.True(scene.RunUntil(() => scene.Count("msgtype=system_getGpvGameOptions") == 1, 0.02f));
            Assert.Equal(0, scene.Count("msgtype=system_keep_alive"));
            Assert.True(scene.RunUntil(() => GameDefManager.Instance.gameOptions.GlobalSpeedUpTime == 3600, 0.02f));
            // Advances until Time.time is about 9.5, just before the first keep-alive expected at
            // 10.
            scene.Run(9.5f - Time.time);
            Assert.Equal(0, scene.Count("msgtype=system_keep_alive"));

            Assert.True(scene.RunUntil(() => scene.Count("msgtype=system_keep_alive") == 1));
            float first = Time.time;
            // The upper bound leaves room for frame steps past the 10-second mark.
            Assert.InRange(first, 10f, 11.5f);
            // After 58 more seconds the clock sits near first+58, still short of the next
            // keep-alive at first+60.
            scene.Run(58f);
            Assert.Equal(1, scene.Count("msgtype=system_keep_alive"));
            Assert.True(scene.RunUntil(() => scene.Count("msgtype=system_keep_alive") == 2));
            Assert.InRange(Time.time - first, 59f, 61.5f);
        }
    }

    [Fact]
    public void ServerErrorShowsANoticeThatAClickCloses()
    {
        using (var scene = new Scene(fixture, "error", "AppContextView"))
        {
            Assert.True(scene.RunUntil(() => HallShowsCoins(scene)));
            // Replacing the token makes the server reject the next request, which raises the
            // notice.
            AccessTokenHolder.accessToken = "expired";
            Assert.True(scene.RunUntil(() => scene.Find("FarmLandNotice(Clone)") != null, 0.5f));

            var notice = scene.Find("FarmLandNotice(Clone)");
            Assert.Equal("UIRoot", notice.transform.parent.name);
            Assert.False(string.IsNullOrEmpty(notice.transform.Find("BG/Notice").GetComponent<Text>().text));
            notice.GetComponent<Button>().onClick.Invoke();
            scene.Run(0.2f);
            // Unity's overloaded == reports a destroyed object as null, so this checks that the
            // click destroyed the notice.
            Assert.True(notice == null);
        }
    }

    [Fact]
    public void PlayerManagerRestoresTheStoredPlayerOrKeepsANewOne()
    {
        using (var scene = new Scene(fixture, "player", "AppContextView"))
        {
            // Written before the manager is resolved in this scene, so its load reads this JSON.
            PlayerPrefs.SetString("PlayerDataKey", "{\"nickname\":\"Stored\",\"coin\":42,\"musicState\":false}");
            var manager = StrangeIocUtils.GetInstance<PlayerManager>();
            Assert.Equal("Stored", manager.player.nickname);
            Assert.False(manager.player.musicState);
        }

        using (var scene = new Scene(fixture, "player", "AppContextView"))
        {
            // An unparsable value makes the manager fall back to a fresh player (nickname null,
            // music on) and write that player back to the key.
            PlayerPrefs.SetString("PlayerDataKey", "not a player");
            var manager = StrangeIocUtils.GetInstance<PlayerManager>();
            Assert.Null(manager.player.nickname);
            Assert.True(manager.player.musicState);
            Assert.Contains("\"musicState\":true", PlayerPrefs.GetString("PlayerDataKey"));
        }
    }

    [Fact]
    public void DeviceButtonSignsInWithTheDeviceIdAndTwoWhileWechatOnlyLogs()
    {
        using (var scene = new Scene(fixture, "device", "AppContextView", "LoginView"))
        {
            Assert.True(scene.RunUntil(() => HallShowsCoins(scene)));
            string guidToken = AccessTokenHolder.accessToken;
            // Baseline count, so the WeChat click can be shown to add no sign-in.
            int signIns = scene.Count("msgtype=account_sign_in_social");

            scene.Find("_wechatLoginButton").GetComponent<Button>().onClick.Invoke();
            scene.Run(1f);
            Assert.Equal(1, scene.Count("OnAccountLoginWechatReq"));
            Assert.Equal(signIns, scene.Count("msgtype=account_sign_in_social"));

            scene.Find("_deviceLoginButton").GetComponent<Button>().onClick.Invoke();
            Assert.True(scene.RunUntil(() => AccessTokenHolder.accessToken != guidToken));
            // The device button signs in with the device identifier plus "2" as providerUserId.
            Assert.Equal(1, scene.Count("\"providerUserId\":\"" + SystemInfo.deviceUniqueIdentifier + "2\""));
        }
    }
}
