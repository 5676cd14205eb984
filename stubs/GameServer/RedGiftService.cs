// Game server stand-in: the red-gift wallet. Quest states hand out one-use packet tokens; opening a
// token adds its amount (accept, 0) or drops it (give up, 1); a cash-out takes an offered amount off
// the balance as an order, and the history lists the orders.
using System;
using System.Collections.Generic;
using System.Globalization;
using LitJson;

namespace GameServer
{
    public class RedGiftService
    {
        /// <summary>The newcomer's cash-out (type 1), offered until cashed once; the first packet pays it.</summary>
        private const double NewbieAmount = 0.3;
        private static readonly double[] OptionAmounts = {1, 5, 10};

        public class Wallet
        {
            public double balance;
            public bool newbieCashed;
            public int packetsOpened;
            /// <summary>Token -> amount, while not yet opened.</summary>
            public readonly Dictionary<string, double> packets = new Dictionary<string, double>();
            /// <summary>Newest first.</summary>
            public readonly List<JsonData> orders = new List<JsonData>();
        }

        private readonly Dictionary<int, Wallet> _wallets = new Dictionary<int, Wallet>();
        private readonly Random _random = new Random();
        private int _nextOrder = 1;

        public void Register(Dispatcher dispatcher)
        {
            dispatcher.On(MessageCfg.redGift_getBag, true, GetBag);
            dispatcher.On(MessageCfg.redGift_getQuestState, true, GetQuestState);
            dispatcher.On(MessageCfg.redGift_openReward, true, OpenReward);
            dispatcher.On(MessageCfg.redGift_exchange, true, Exchange);
            dispatcher.On(MessageCfg.redGift_getExchangeHistory, true, GetExchangeHistory);
        }

        /// <summary>The user's wallet, made on first use; the arena pays its bonuses through it.</summary>
        public Wallet WalletOf(int userId)
        {
            Wallet wallet;
            if (!_wallets.TryGetValue(userId, out wallet))
            {
                wallet = new Wallet();
                _wallets[userId] = wallet;
            }

            return wallet;
        }

        /// <summary>{balance, withdrawalRecordFlag, minWithdrawalAmount, moreXWithdrawalAmount, withdrawalOpts: [{amount, type}]}</summary>
        private static JsonData WalletJson(Wallet wallet)
        {
            var options = Json.Array();
            if (!wallet.newbieCashed)
            {
                options.Add(Option(NewbieAmount, 1));
            }

            foreach (double amount in OptionAmounts)
            {
                options.Add(Option(amount, 0));
            }

            var json = Json.Object();
            json["balance"] = wallet.balance;
            json["withdrawalRecordFlag"] = wallet.orders.Count > 0 ? 1 : 0;
            json["minWithdrawalAmount"] = wallet.newbieCashed ? OptionAmounts[0] : NewbieAmount;
            json["moreXWithdrawalAmount"] = OptionAmounts[0];
            json["withdrawalOpts"] = options;
            return json;
        }

        private static JsonData Option(double amount, int type)
        {
            var option = Json.Object();
            option["amount"] = amount;
            option["type"] = type;
            return option;
        }

        /// <summary>reply: {wallet}.</summary>
        private void GetBag(Request request, JsonData data)
        {
            var reply = Json.Object();
            reply["wallet"] = WalletJson(WalletOf(request.account.userId));
            request.Reply(MessageCfg.redGift_getBag, reply);
        }

        /// <summary>data: {redPacketType, redPacketParam}; reply: {stateCode 0, redPacketType, redPacketToken}, a new token each time.</summary>
        private void GetQuestState(Request request, JsonData data)
        {
            var wallet = WalletOf(request.account.userId);
            string token = Guid.NewGuid().ToString("N");
            // The first packet of a wallet pays the newcomer's cash-out; later ones 0.01 to 0.20.
            wallet.packets[token] = wallet.packetsOpened == 0 && wallet.packets.Count == 0
                ? NewbieAmount
                : _random.Next(1, 21) / 100.0;

            var reply = Json.Object();
            reply["stateCode"] = 0;
            reply["redPacketType"] = (int) Number(data, "redPacketType");
            reply["redPacketToken"] = token;
            request.Reply(MessageCfg.redGift_getQuestState, reply);
        }

        /// <summary>data: {redPacketToken, giveUpFlag}; reply: {resultCode 0, redPacketAmount, wallet, giveUpFlag}.
        /// A token opens once; an unknown or used one is refused.</summary>
        private void OpenReward(Request request, JsonData data)
        {
            var wallet = WalletOf(request.account.userId);
            string token = Json.Str(data, "redPacketToken");
            double amount;
            if (token == null || !wallet.packets.TryGetValue(token, out amount))
            {
                request.Error("INVALID_RED_PACKET", "红包已领取或不存在", MessageCfg.redGift_openReward);
                return;
            }

            wallet.packets.Remove(token);
            wallet.packetsOpened++;
            int giveUpFlag = (int) Number(data, "giveUpFlag");
            if (giveUpFlag != 0)
            {
                amount = 0;
            }

            wallet.balance = Math.Round(wallet.balance + amount, 2);

            var reply = Json.Object();
            reply["resultCode"] = 0;
            reply["redPacketAmount"] = amount;
            reply["wallet"] = WalletJson(wallet);
            reply["giveUpFlag"] = giveUpFlag;
            request.Reply(MessageCfg.redGift_openReward, reply);
        }

        /// <summary>data: {amount, alipayAccount, realName, mobilePhone}; reply: {withdrawalOrder, wallet}.
        /// The amount must be one on offer and within the balance.</summary>
        private void Exchange(Request request, JsonData data)
        {
            var wallet = WalletOf(request.account.userId);
            double amount = Number(data, "amount");
            bool newbie = !wallet.newbieCashed && amount == NewbieAmount;
            if (!newbie && Array.IndexOf(OptionAmounts, amount) < 0)
            {
                request.Error("BAD_REQUEST", "No cash-out of " + amount + " is on offer.", MessageCfg.redGift_exchange);
                return;
            }

            if (wallet.balance < amount)
            {
                request.Error("balance_not_enough", RedGift.R.strings.balance_not_enough, MessageCfg.redGift_exchange);
                return;
            }

            wallet.balance = Math.Round(wallet.balance - amount, 2);
            wallet.newbieCashed |= newbie;

            var order = Json.Object();
            order["id"] = DateTime.Now.ToString("yyyyMMdd") + (_nextOrder++).ToString("D6");
            order["createdAt"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            order["userId"] = request.account.userId;
            order["amount"] = amount.ToString("0.00", CultureInfo.InvariantCulture);
            order["alipayAccount"] = Json.Str(data, "alipayAccount");
            order["realName"] = Json.Str(data, "realName");
            order["mobilePhone"] = Json.Str(data, "mobilePhone");
            order["successTime"] = null;
            order["successFlag"] = 0;
            wallet.orders.Insert(0, order);

            var reply = Json.Object();
            reply["withdrawalOrder"] = order;
            reply["wallet"] = WalletJson(wallet);
            request.Reply(MessageCfg.redGift_exchange, reply);
        }

        /// <summary>reply: {orders}, newest first.</summary>
        private void GetExchangeHistory(Request request, JsonData data)
        {
            var reply = Json.Object();
            reply["orders"] = Json.Array(WalletOf(request.account.userId).orders);
            request.Reply(MessageCfg.redGift_getExchangeHistory, reply);
        }

        /// <summary>A number field, 0 when absent.</summary>
        private static double Number(JsonData data, string key)
        {
            string text = Json.Str(data, key);
            return text == null ? 0 : double.Parse(text, CultureInfo.InvariantCulture);
        }
    }
}
