/*
 * Tests the red-gift module inside the lottery example scene against the shared game server. Each
 * test opens its own Scene and lets the module sign the device in, and most then sign a fresh
 * player in on top of it to get an empty wallet. Tests click through the red-gift views and check
 * the logged requests and replies, the manager's state and the view texts. Replies arrive while
 * frames are stepped, so waits go through RunUntil on log counts and view state. Manager, sender
 * and view are looked up again on each use, because every Scene resets the engine and builds a new
 * context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RedGift;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// The red-gift module as the lottery example scene joins it (RedLotteryConfiguration sets it up
/// first), with the RedGiftView prefab in the scene: sign-in and wallet, red packets, cash-out, history,
/// WeChat connect, remote options, notices.
/// </summary>
[Collection("game")]
public class RedGiftTests
{
    /// <summary>
    /// Injected by xUnit as the single GameFixture of the "game" collection, shared with the
    /// lottery tests.
    /// </summary>
    private readonly GameFixture fixture;

    public RedGiftTests(GameFixture fixture)
    {
        this.fixture = fixture;
    }

    private static RedGiftManager Manager => StrangeIocUtils.GetInstance<RedGiftManager>();
    private static Ball2kMessageSender Sender => StrangeIocUtils.GetInstance<Ball2kMessageSender>();
    private static RedGiftView View => Object.FindObjectOfType<RedGiftView>();

    private Scene Open(string prefs)
    {
        // The prefs name is used as given; each test passes its own, all starting with "redgift-".
        return new Scene(fixture, prefs, "RedLottery.LotteryExampleContextView", "RedLottery.LotteryExampleScript",
            "RedLottery/LotteryView", "RedGift/RedGiftView");
    }

    /// <summary>
    /// The module signs this device in and fetches its wallet and connections; short frames keep
    /// game time from outrunning the first replies.
    /// </summary>
    private static void SignIn(Scene scene)
    {
        // Idle also waits for the other requests sent after sign-in, such as the connections, to
        // be answered before the test goes on.
        Assert.True(scene.RunUntil(() => Manager.IsSignIn() && scene.Count("Received: redGift_getBag") > 0 && scene.Idle(), 0.01f));
    }

    /// <summary>
    /// After the device, a new player signs in through the same sender, so that the test has a
    /// wallet of its own.
    /// </summary>
    private static void NewPlayer(Scene scene)
    {
        SignIn(scene);
        // Counting the wallet replies first lets the wait below tell the new player's wallet from
        // the device's.
        int bags = scene.Count("Received: redGift_getBag");
        // A fresh id on each call makes a new account, so its wallet starts empty however many
        // tests have run.
        Sender.CsAccountSignInSocial(null, Guid.NewGuid().ToString("N"));
        Assert.True(scene.RunUntil(() => scene.Count("Received: redGift_getBag") > bags && scene.Idle()));
    }

    private static void Click(Component target)
    {
        var data = new PointerEventData(EventSystem.current) { button = PointerEventData.InputButton.Left };
        // Unlike the lottery helper, this asserts that the click was taken and steps no frame, so
        // callers wait for its effects themselves.
        Assert.True(ExecuteEvents.Execute(target.gameObject, data, ExecuteEvents.pointerClickHandler));
    }

    private static Button ButtonOf(Scene scene, string name)
    {
        return scene.Find(name).GetComponent<Button>();
    }

    private static List<string> Notices()
    {
        // Notices are found by their clone name across the scene, so every notice still open is
        // listed, older ones included.
        return Object.FindObjectsOfType<Button>().Where(b => b.name == "FarmLandNotice(Clone)")
            .Select(b => b.transform.Find("BG/Notice").GetComponent<Text>().text).ToList();
    }

    /// <summary>
    /// Asks a quest state as CheckRedGift does (isShowGift is false in this build, so nothing else
    /// asks); the reply's handler hands it in, and AcceptView shows. Returns its token.
    /// </summary>
    private static string ShowPacket(Scene scene)
    {
        string token = null;
        // The listener keeps the token from the quest-state event, which the asserts later look
        // for in the logged open-reward request.
        EventCallback keep = e => token = ((ScRedGiftQuestState) e.data).redPacketToken;
        StrangeIocUtils.GetContextDispatcher().AddListener(RedGiftEvents.QuestState, keep);
        Sender.CsRedGiftQuestState(1, 0);
        // The accept view shows only once the reply has been handled, so the token is set by then.
        Assert.True(scene.RunUntil(() => View.acceptView.gameObject.activeSelf));
        // Removing the listener keeps a later quest state from changing a token that has already
        // been returned.
        StrangeIocUtils.GetContextDispatcher().RemoveListener(RedGiftEvents.QuestState, keep);
        return token;
    }

    private static void AcceptPacket(Scene scene)
    {
        // The balance is read before the packet, so the wait ends only once the server has
        // credited it.
        double before = Manager.balance;
        ShowPacket(scene);
        Click(ButtonOf(scene, "openButton"));
        Assert.True(scene.RunUntil(() => Manager.balance > before));
    }

    /// <summary>Opens the cash-out page from the icon and waits for its fresh options.</summary>
    private static GemOptionView[] OpenCashOut(Scene scene)
    {
        int bags = scene.Count("Received: redGift_getBag");
        // Clicking the icon asks for the wallet again; waiting for one more wallet reply with
        // nothing pending means the options come from that reply, and 0.2 seconds let the view
        // build them.
        Click(View.exchangeIcon.Button);
        Assert.True(scene.RunUntil(() => scene.Count("Received: redGift_getBag") > bags && scene.Idle()));
        scene.Run(0.2f);
        return View.exchangeGemView.OptionGroup.GetComponentsInChildren<GemOptionView>();
    }

    private static void Type(Scene scene, string field, string text)
    {
        // Sets the text directly, with no key input.
        scene.Find(field).GetComponent<InputField>().text = text;
    }

    [Fact]
    public void TickSignsInOnceThenKeepsAliveAndTheWalletAndConnectionsAreAsked()
    {
        using (var scene = Open("redgift-signin"))
        {
            // With 0.01-second frames the sign-in request is logged within a frame of its timer,
            // which the next line holds between 2 and 2.1 game seconds.
            Assert.True(scene.RunUntil(() => scene.Count("msgtype=account_sign_in_social") == 1, 0.01f));
            Assert.InRange(Time.time, 2f, 2.1f);
            // The device signs in with provider id 60 and the device's unique identifier.
            Assert.Contains("\"providerId\":\"60\",\"providerUserId\":\"" + SystemInfo.deviceUniqueIdentifier + "\"", string.Join("\n", scene.logs));
            SignIn(scene);
            Assert.Equal(1, scene.Count("Received: redGift_getBag"));
            Assert.False(string.IsNullOrEmpty(AccessTokenHolder.accessToken));
            Assert.Equal(1, scene.Count("msgtype=account_getSocialConnections"));

            Assert.True(scene.RunUntil(() => scene.Count("msgtype=system_keep_alive") == 1));
            // The first keep-alive comes between 5 and 5.5 seconds; stepping to 64 seconds in
            // half-second frames sends no second one, which only comes after that.
            Assert.InRange(Time.time, 5f, 5.5f);
            scene.Run(64f - Time.time, 0.5f);
            Assert.Equal(1, scene.Count("msgtype=system_keep_alive"));
            Assert.True(scene.RunUntil(() => scene.Count("msgtype=system_keep_alive") == 2, 0.5f));
            // Keep-alives lead to no new sign-in.
            Assert.Equal(1, scene.Count("msgtype=account_sign_in_social"));
            Assert.Equal("0.00", View.exchangeIcon.BalanceText.text);
            Assert.Equal(0, scene.Count("Exception"));
        }
    }

    [Fact]
    public void PacketsAreAcceptedOrGivenUpOnceEach()
    {
        using (var scene = Open("redgift-packet"))
        {
            NewPlayer(scene);
            // An empty wallet opens at once, with the first-packet look.
            string first = ShowPacket(scene);
            // The first packet of an empty wallet shows FirstMaskImg; once there is a balance it
            // is gone.
            Assert.NotNull(scene.Find("FirstMaskImg"));
            Click(ButtonOf(scene, "openButton"));
            // The accept view closes at the click, before the reply credits the wallet.
            Assert.False(View.acceptView.gameObject.activeSelf);
            Assert.True(scene.RunUntil(() => Manager.balance > 0));
            // The open-reward request carries the shown token with giveUpFlag 0, and a client
            // report follows this first accept.
            Assert.Contains("\"redPacketToken\":\"" + first + "\",\"giveUpFlag\":0", string.Join("\n", scene.logs));
            Assert.Contains("\"key\":\"red_gift\",\"value\":\"0\"", string.Join("\n", scene.logs));
            Assert.True(scene.RunUntil(() => scene.Count("msgtype=system_clientReport") == 1));
            // The N format writes the balance with two decimals in the current culture, which both
            // balance texts match.
            string shown = string.Format("{0:N}", Manager.balance);
            Assert.Equal(shown, View.exchangeIcon.BalanceText.text);
            Assert.Equal(shown, View.exchangeGemView.BalanceText.text);

            // With a balance the accept goes through the listener, which the mediator set.
            Assert.IsType<RedGiftMediator>(Manager.redGiftListener);
            // This time the accept goes through the mediator, and the balance has to rise above
            // this value.
            double balance = Manager.balance;
            ShowPacket(scene);
            Assert.Null(scene.Find("FirstMaskImg"));
            Click(ButtonOf(scene, "openButton"));
            Assert.True(scene.RunUntil(() => Manager.balance > balance));
            Assert.Equal(string.Format("{0:N}", Manager.balance), View.exchangeIcon.BalanceText.text);

            // Giving up sends 1 and adds nothing; the give-up button shows after 2 seconds.
            balance = Manager.balance;
            string third = ShowPacket(scene);
            // The give-up button is hidden at first, and 2.1 seconds take it past its 2-second
            // delay.
            Assert.Null(scene.Find("giveUpButton"));
            scene.Run(2.1f);
            Click(ButtonOf(scene, "giveUpButton"));
            Assert.False(View.acceptView.gameObject.activeSelf);
            // Three open-reward replies: two accepts and this give-up, which is sent with
            // giveUpFlag 1 and leaves the balance as it was.
            Assert.True(scene.RunUntil(() => scene.Count("Received: redGift_openReward") == 3));
            Assert.Contains("\"redPacketToken\":\"" + third + "\",\"giveUpFlag\":1", string.Join("\n", scene.logs));
            Assert.Equal(balance, Manager.balance);

            // The tokens are gone: nothing more is sent.
            StrangeIocUtils.GetContextDispatcher().Dispatch(RedGiftEvents.AcceptReq);
            // Both requests are dispatched again with no packet shown: no fourth open-reward
            // request goes out, and the reports stay at the two from the accepts.
            StrangeIocUtils.GetContextDispatcher().Dispatch(RedGiftEvents.GiveUpReq);
            scene.Run(0.5f);
            Assert.Equal(3, scene.Count("msgtype=redGift_openReward"));
            Assert.Equal(balance, Manager.balance);
            Assert.Equal(2, scene.Count("msgtype=system_clientReport"));
        }
    }

    [Fact]
    public void CashOutNeedsTheRuleToggleAndEnoughBalanceAndTheFormsFields()
    {
        using (var scene = Open("redgift-cashout"))
        {
            NewPlayer(scene);
            AcceptPacket(scene);
            var options = OpenCashOut(scene);
            // Four options, the first being 0.3, which a single packet covers.
            Assert.Equal(new[] { 0.3, 1, 5, 10 }, options.Select(o => o.amount));
            // Opening cash-out has connected the social account once.
            Assert.Equal(1, scene.Count("Received: account_connectSocial"));

            // The newcomer's option is within the first packet; nothing goes without the rule toggle.
            Click(options[0].Toggle);
            // Without the rule toggle the submit sends nothing, even after half a second.
            Click(View.exchangeGemView.SubmitButton);
            scene.Run(0.5f);
            Assert.Equal(0, scene.Count("msgtype=redGift_exchange"));
            Click(View.exchangeGemView.RuleToggle);
            Click(View.exchangeGemView.SubmitButton);
            // With the toggle, the exchange goes out once and the success view shows an order
            // number and the linked account's name.
            Assert.True(scene.RunUntil(() => View.exchangeSuccView.gameObject.activeSelf));
            Assert.Equal(1, scene.Count("msgtype=redGift_exchange"));
            Assert.False(string.IsNullOrEmpty(View.exchangeSuccView.OrderNumText.text));
            Assert.StartsWith("微信用户", View.exchangeSuccView.AccountText.text);
            Assert.Equal(string.Format("{0:N}", Manager.balance), View.exchangeGemView.BalanceText.text);
            Click(View.exchangeSuccView.CloseButton);

            // By amount, a short balance is refused here.
            scene.Run(0.2f);
            // Once the newcomer's 0.3 has been spent, the list starts at 1.
            options = View.exchangeGemView.OptionGroup.GetComponentsInChildren<GemOptionView>();
            Assert.Equal(new[] { 1.0, 5, 10 }, options.Select(o => o.amount));
            Click(options[0].Toggle);
            Click(View.exchangeGemView.SubmitButton);
            Assert.Equal(new[] { R.strings.balance_not_enough }, Notices());
            // The balance is short of 1, so the view shows the notice itself and sends no further
            // exchange.
            Assert.Equal(1, scene.Count("msgtype=redGift_exchange"));

            // With the Alipay form, each field is checked, then the server refuses it.
            StrangeIocUtils.GetInstance<RedGiftProperties>().hbType = 1;
            // hbType 1 makes submit open the input form instead, showing the chosen amount as
            // 1.00.
            Click(View.exchangeGemView.SubmitButton);
            Assert.True(View.exchangeInputView.gameObject.activeSelf);
            Assert.Equal("提现金额：1.00元", View.exchangeInputView.AmountText.text);
            // Each submit stops at the first wrong field: an empty account, then an empty real
            // name, then a ten-digit phone; the eleven-digit phone lets the request go, and the
            // server refuses it for balance.
            Click(View.exchangeInputView.SubmitButton);
            Type(scene, "AccountInput", "pay@example.com");
            Click(View.exchangeInputView.SubmitButton);
            Type(scene, "RealNameInput", "张三");
            Type(scene, "PhoneInput", "1380013800");
            Click(View.exchangeInputView.SubmitButton);
            Type(scene, "PhoneInput", "13800138000");
            Click(View.exchangeInputView.SubmitButton);
            // Five notices: the earlier balance notice is still open, followed by the three field
            // errors and the server's balance refusal.
            Assert.True(scene.RunUntil(() => Notices().Count == 5));
            Assert.Equal(new[] { R.strings.balance_not_enough, R.strings.exchange_account_error, R.strings.exchange_real_name_error,
                R.strings.exchange_phone_error, R.strings.balance_not_enough }, Notices());
            // The account typed in the form is sent in the request.
            Assert.Contains("\"alipayAccount\":\"pay@example.com\"", string.Join("\n", scene.logs));
            Assert.False(View.exchangeSuccView.gameObject.activeSelf);
        }
    }

    [Fact]
    public void HistoryListsTheOrdersOrItsEmptyText()
    {
        using (var scene = Open("redgift-history"))
        {
            NewPlayer(scene);
            OpenCashOut(scene);
            Click(View.exchangeGemView.HistoryButton);
            Assert.True(scene.RunUntil(() => scene.Count("Received: redGift_getExchangeHistory") == 1));
            // A new player has no orders, so the empty text shows and the item group is hidden.
            Assert.True(View.exchangeHistoryView.EmptyHistoryText.gameObject.activeSelf);
            Assert.False(View.exchangeHistoryView.ItemGroup.activeSelf);
            Click(View.exchangeHistoryView.CloseButton);
            Click(View.exchangeGemView.CloseButton);

            AcceptPacket(scene);
            var options = OpenCashOut(scene);
            Click(options[0].Toggle);
            Click(View.exchangeGemView.RuleToggle);
            Click(View.exchangeGemView.SubmitButton);
            Assert.True(scene.RunUntil(() => View.exchangeSuccView.gameObject.activeSelf));
            string order = View.exchangeSuccView.OrderNumText.text;
            Click(View.exchangeSuccView.CloseButton);

            Click(View.exchangeGemView.HistoryButton);
            // After one 0.3 cash-out, the second history reply lists exactly one row, with that
            // order's number and its amount.
            Assert.True(scene.RunUntil(() => scene.Count("Received: redGift_getExchangeHistory") == 2));
            Assert.False(View.exchangeHistoryView.EmptyHistoryText.gameObject.activeSelf);
            var items = View.exchangeHistoryView.ItemGroup.GetComponentsInChildren<ExchangeHistoryItemView>();
            Assert.Single(items);
            Assert.Equal("订单号:" + order, items[0].OrderNumText.text);
            Assert.Equal("金额:0.30", items[0].AmountText.text);
        }
    }

    [Fact]
    public void WechatLinksProviderSevenAndTheConnectionsAreAskedAgain()
    {
        using (var scene = Open("redgift-wechat"))
        {
            NewPlayer(scene);
            PsSocialUserConnection linked = null;
            StrangeIocUtils.GetContextDispatcher().AddListener(RedGiftEvents.SocialUserConnectionInfo,
                e => linked = (PsSocialUserConnection) e.data);

            int asked = scene.Count("msgtype=account_getSocialConnections");
            OpenCashOut(scene);
            Assert.True(scene.RunUntil(() => linked != null));
            // Opening cash-out connects provider 7 once and asks for the connections one more
            // time.
            Assert.Equal(1, scene.Count("msgtype=account_connectSocial"));
            Assert.Equal(asked + 1, scene.Count("msgtype=account_getSocialConnections"));
            Assert.Contains("\"providerId\":\"7\",\"providerUserId\":\"" + linked.providerUserId + "\"", string.Join("\n", scene.logs));
            Assert.Equal("7", linked.providerId);
            Assert.StartsWith("o", linked.providerUserId);
            // The display name is the prefix followed by the last four characters of the provider
            // user id.
            Assert.Equal("微信用户" + linked.providerUserId.Substring(linked.providerUserId.Length - 4), linked.displayName);

            Click(View.exchangeGemView.CloseButton);
            OpenCashOut(scene);
            scene.Run(0.5f);
            // A second opening finds the account already linked and connects nothing more.
            Assert.Equal(1, scene.Count("msgtype=account_connectSocial"));
        }
    }

    [Fact]
    public void OptionsAreAskedOnFirstUseAndAfterSignInThenEveryMinute()
    {
        using (var scene = Open("redgift-gpv"))
        {
            IDictionary<string, string> properties = null;
            StrangeIocUtils.GetContextDispatcher().AddListener(RedGiftEvents.GpvGameOptionsProperties,
                e => properties = (IDictionary<string, string>) e.data);
            var manager = Manager;

            // GetValues before any options exist sends no request and returns null.
            Assert.Null(manager.GetValues("2004"));
            Assert.Equal(0, scene.Count("msgtype=system_getGpvGameOptions"));
            // GetValue also returns null, but it asks for the options with this game id.
            Assert.Null(manager.GetValue("2004"));
            Assert.Equal(1, scene.Count("msgtype=system_getGpvGameOptions"));
            Assert.Contains("\"gameId\":\"ball2k\"", string.Join("\n", scene.logs));
            Assert.True(scene.RunUntil(() => properties != null));
            Assert.Equal("3600", properties["2004"]);
            // Once the reply is in, both read the value, the generic form converts it, an unknown
            // key gives null, and no further request is sent.
            Assert.Equal("3600", manager.GetValue("2004"));
            Assert.Equal(3600, manager.GetValue<int>("2004"));
            Assert.Equal(new[] { "3600", "" }, manager.GetValues("2004"));
            Assert.Null(manager.GetValue("none"));
            Assert.Equal(1, scene.Count("msgtype=system_getGpvGameOptions"));

            // A second request follows sign-in.
            Assert.True(scene.RunUntil(() => scene.Count("msgtype=system_getGpvGameOptions") == 2));
            Assert.True(manager.IsSignIn());
            float refreshed = Time.time;
            // The next comes 59.5 to 61.5 game seconds after that, stepped in half-second frames.
            Assert.True(scene.RunUntil(() => scene.Count("msgtype=system_getGpvGameOptions") == 3, 0.5f));
            Assert.InRange(Time.time - refreshed, 59.5f, 61.5f);
        }
    }

    [Fact]
    public void NoticesShowTheirTextAndAClickClosesThem()
    {
        using (var scene = Open("redgift-notice"))
        {
            scene.Run(0.1f);
            // Before sign-in the manager reports so, and the not-signed-in notice is shown as a
            // child of the RedGiftView.
            Assert.False(Manager.IsSignInNotice());
            Assert.Equal(new[] { R.strings.account_not_sign_in }, Notices());
            var notice = scene.Find("FarmLandNotice(Clone)");
            Assert.Equal("RedGiftView", notice.transform.parent.name);
            // A click on the notice removes it.
            Click(notice.GetComponent<Button>());
            scene.Run(0.2f);
            Assert.Empty(Notices());

            SignIn(scene);
            Assert.True(Manager.IsSignInNotice());
            // After sign-in, an unknown token gets the server's refusal text as a notice.
            Sender.CsRedGiftOpenReward("no-such-token", 0);
            Assert.True(scene.RunUntil(() => Notices().Count == 1));
            Assert.Equal("红包已领取或不存在", Notices()[0]);
        }
    }
}
