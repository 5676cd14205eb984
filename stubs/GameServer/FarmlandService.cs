// Game server stand-in: farmland. Nine plots per account; every request first brings the plots up
// to the time of the request, so countdowns and the states that follow them come from the clock.
using System;
using System.Collections.Generic;
using System.Linq;
using LitJson;

namespace GameServer
{
    public class FarmlandService
    {
        /// <summary>Seconds one single speed-up takes off a plot's work time.</summary>
        public const int SingleSpeedUpTime = 1800;

        /// <summary>Per plot (def id 1..9): unlock price (0: open from the start), plant price,
        /// work seconds and harvest coins.</summary>
        private static readonly int[,] Defs =
        {
            {0, 10, 30, 25},
            {0, 20, 120, 50},
            {0, 30, 300, 80},
            {50, 40, 600, 100},
            {200, 60, 1200, 150},
            {500, 80, 1800, 200},
            {1000, 100, 3600, 260},
            {2000, 150, 7200, 400},
            {5000, 200, 14400, 550}
        };

        private class Plot
        {
            public int defId;
            public FarmlandState state;
            public long endMillis;

            public int unlockPrice => Defs[defId - 1, 0];
            public int plantPrice => Defs[defId - 1, 1];
            public int workDuration => Defs[defId - 1, 2];
            public int harvestCoin => Defs[defId - 1, 3];
            public bool working => state == FarmlandState.HEALTHY_WORKING || state == FarmlandState.WEAK_WORKING;
        }

        private readonly Dictionary<int, Plot[]> _plots = new Dictionary<int, Plot[]>();
        private readonly SystemService _system;
        private readonly BackpackService _backpack;

        public FarmlandService(SystemService system, BackpackService backpack)
        {
            _system = system;
            _backpack = backpack;
        }

        public void Register(Dispatcher dispatcher)
        {
            dispatcher.On(FarmMessageType.farmland_getFarmlandList, true, GetFarmlandList);
            dispatcher.After(FarmMessageType.user_enterGame, GetFarmlandList);
            dispatcher.On(FarmMessageType.farmland_plant, true, Plant);
            dispatcher.On(FarmMessageType.farmland_unlock, true, Unlock);
            dispatcher.On(FarmMessageType.farmland_speedUp, true, SpeedUp);
            dispatcher.On(FarmMessageType.farmland_speedUpAll, true, SpeedUpAll);
            dispatcher.On(FarmMessageType.farmland_harvest, true, Harvest);
            dispatcher.On(FarmMessageType.farmland_govern, true, Repair);
        }

        /// <summary>The account's plots as of now. A new account has the open plots IDLE, the first
        /// one to buy LOCKED and the ones after it NONE. A working plot whose time runs out within
        /// the game's one-second countdown step (the game may show it done that much earlier) is
        /// WORK_DONE if it was healthy, TROUBLED if it was weak.</summary>
        private Plot[] Plots(Account account)
        {
            Plot[] plots;
            if (!_plots.TryGetValue(account.userId, out plots))
            {
                plots = new Plot[Defs.GetLength(0)];
                for (int i = 0; i < plots.Length; i++)
                {
                    plots[i] = new Plot {defId = i + 1, state = Defs[i, 0] == 0 ? FarmlandState.IDLE : i > 0 && plots[i - 1].state == FarmlandState.IDLE ? FarmlandState.LOCKED : FarmlandState.NONE};
                }
                _plots[account.userId] = plots;
            }

            long now = SystemService.CurrentTimeMillis();
            foreach (var plot in plots)
            {
                if (plot.working && plot.endMillis <= now + 1000)
                {
                    plot.state = plot.state == FarmlandState.HEALTHY_WORKING ? FarmlandState.WORK_DONE : FarmlandState.TROUBLED;
                }
            }
            return plots;
        }

        /// <summary>The plot named by data.farmlandDefId, or null after a refusal.</summary>
        private Plot Find(Request request, JsonData data, string type, params FarmlandState[] states)
        {
            int defId;
            int.TryParse(Json.Str(data, "farmlandDefId"), out defId);
            var plots = Plots(request.account);
            if (defId < 1 || defId > plots.Length)
            {
                request.Error("BAD_REQUEST", "There is no farmland " + defId + ".", type);
                return null;
            }

            var plot = plots[defId - 1];
            if (Array.IndexOf(states, plot.state) < 0)
            {
                request.Error("WRONG_STATE", "Farmland " + defId + " is " + plot.state + ", not " + string.Join(" or ", states) + ".", type);
                return null;
            }
            return plot;
        }

        /// <summary>PsFarmland: {farmlandDefId, stateCode, plantPriceCoin, workDuration, countDown,
        /// stateCountDown, unlockPriceCoin}; both countdowns are the whole seconds left of the work.</summary>
        private static JsonData ToJson(Plot plot)
        {
            int countDown = plot.working ? (int) Math.Ceiling((plot.endMillis - SystemService.CurrentTimeMillis()) / 1000.0) : 0;
            var item = Json.Object();
            item["farmlandDefId"] = plot.defId;
            item["stateCode"] = (int) plot.state;
            item["plantPriceCoin"] = plot.plantPrice;
            item["workDuration"] = plot.workDuration;
            item["countDown"] = countDown;
            item["stateCountDown"] = countDown;
            item["unlockPriceCoin"] = plot.unlockPrice;
            return item;
        }

        private static void ReplyPlot(Request request, string type, Plot plot)
        {
            var reply = Json.Object();
            reply["farmland"] = ToJson(plot);
            request.Reply(type, reply);
        }

        /// <summary>user_notifyPropertyUpdated {properties: [{propDefId, value}]}.</summary>
        internal static void NotifyProperty(Request request, int propDefId, int value)
        {
            var property = Json.Object();
            property["propDefId"] = propDefId;
            property["value"] = value;
            var properties = Json.Array();
            properties.Add(property);
            var reply = Json.Object();
            reply["properties"] = properties;
            request.Reply(FarmMessageType.user_notifyPropertyUpdated, reply);
        }

        /// <summary>reply: {farmlandList: [PsFarmland]}, every plot.</summary>
        private void GetFarmlandList(Request request, JsonData data)
        {
            var reply = Json.Object();
            reply["farmlandList"] = Json.Array(Plots(request.account).Select(ToJson));
            request.Reply(FarmMessageType.farmland_getFarmlandList, reply);
        }

        /// <summary>data: {farmlandDefId, priceType}. An IDLE plot starts working: PropId.Coin pays the
        /// plant price in coins, PropId.RewardVideoAd (after a rewarded ad) is free. A plot planted with
        /// coins on an even def id grows weak; every other planting grows healthy.</summary>
        private void Plant(Request request, JsonData data)
        {
            var plot = Find(request, data, FarmMessageType.farmland_plant, FarmlandState.IDLE);
            if (plot == null)
            {
                return;
            }

            var account = request.account;
            string priceType = Json.Str(data, "priceType");
            if (priceType == PropId.Coin.ToString())
            {
                if (account.coin < plot.plantPrice)
                {
                    request.Error("NOT_ENOUGH_COIN", "Planting costs " + plot.plantPrice + " coins; there are " + account.coin + ".", FarmMessageType.farmland_plant);
                    return;
                }
                account.coin -= plot.plantPrice;
            }
            else if (priceType != PropId.RewardVideoAd.ToString())
            {
                request.Error("BAD_REQUEST", "Unknown price type " + priceType + ".", FarmMessageType.farmland_plant);
                return;
            }

            plot.state = priceType == PropId.Coin.ToString() && plot.defId % 2 == 0 ? FarmlandState.WEAK_WORKING : FarmlandState.HEALTHY_WORKING;
            plot.endMillis = SystemService.CurrentTimeMillis() + plot.workDuration * 1000L;
            ReplyPlot(request, FarmMessageType.farmland_plant, plot);
            if (priceType == PropId.Coin.ToString())
            {
                NotifyProperty(request, PropId.Coin, account.coin);
            }
        }

        /// <summary>data: {farmlandDefId}. A LOCKED plot is bought for its unlock price and turns IDLE;
        /// the next plot, if NONE, becomes the one to buy (LOCKED).</summary>
        private void Unlock(Request request, JsonData data)
        {
            var plot = Find(request, data, FarmMessageType.farmland_unlock, FarmlandState.LOCKED);
            if (plot == null)
            {
                return;
            }

            var account = request.account;
            if (account.coin < plot.unlockPrice)
            {
                request.Error("NOT_ENOUGH_COIN", "Unlocking costs " + plot.unlockPrice + " coins; there are " + account.coin + ".", FarmMessageType.farmland_unlock);
                return;
            }

            account.coin -= plot.unlockPrice;
            plot.state = FarmlandState.IDLE;
            var plots = Plots(account);
            if (plot.defId < plots.Length && plots[plot.defId].state == FarmlandState.NONE)
            {
                plots[plot.defId].state = FarmlandState.LOCKED;
            }
            ReplyPlot(request, FarmMessageType.farmland_unlock, plot);
            NotifyProperty(request, PropId.Coin, account.coin);
        }

        /// <summary>data: {farmlandDefId, priceType}. Takes SingleSpeedUpTime seconds off a working
        /// plot: PropId.Energy uses one energy, PropId.RewardVideoAd (after a rewarded ad) one of the
        /// single speed-ups left.</summary>
        private void SpeedUp(Request request, JsonData data)
        {
            var plot = Find(request, data, FarmMessageType.farmland_speedUp, FarmlandState.HEALTHY_WORKING, FarmlandState.WEAK_WORKING);
            if (plot == null)
            {
                return;
            }

            var account = request.account;
            string priceType = Json.Str(data, "priceType");
            bool energy = priceType == PropId.Energy.ToString();
            if (!energy && priceType != PropId.RewardVideoAd.ToString())
            {
                request.Error("BAD_REQUEST", "Unknown price type " + priceType + ".", FarmMessageType.farmland_speedUp);
                return;
            }
            if ((energy ? account.energy : account.remainingSingleTimes) < 1)
            {
                request.Error("NO_USES_LEFT", energy ? "No energy left." : "No single speed-ups left.", FarmMessageType.farmland_speedUp);
                return;
            }

            if (energy)
            {
                account.energy--;
            }
            else
            {
                account.remainingSingleTimes--;
            }
            plot.endMillis -= SingleSpeedUpTime * 1000L;
            Plots(account);
            ReplyPlot(request, FarmMessageType.farmland_speedUp, plot);
            if (energy)
            {
                NotifyProperty(request, PropId.Energy, account.energy);
            }
            else
            {
                request.Reply(FarmMessageType.farmland_getSpeedUp, UserService.SpeedUpInfo(account));
            }
        }

        /// <summary>Uses one global speed-up: each working plot loses GlobalSpeedUpTime seconds (game
        /// option 2004). reply: {farmlandList: [the plots that were working]}, then the counts left.</summary>
        private void SpeedUpAll(Request request, JsonData data)
        {
            var account = request.account;
            if (account.remainingAllTimes < 1)
            {
                request.Error("NO_USES_LEFT", "No global speed-ups left.", FarmMessageType.farmland_speedUpAll);
                return;
            }

            account.remainingAllTimes--;
            long take = long.Parse(_system.gameOptions["2004"]) * 1000L;
            var working = new List<Plot>();
            foreach (var plot in Plots(account))
            {
                if (plot.working)
                {
                    plot.endMillis -= take;
                    working.Add(plot);
                }
            }
            Plots(account);

            var reply = Json.Object();
            reply["farmlandList"] = Json.Array(working.Select(ToJson));
            request.Reply(FarmMessageType.farmland_speedUpAll, reply);
            request.Reply(FarmMessageType.farmland_getSpeedUp, UserService.SpeedUpInfo(account));
        }

        /// <summary>data: {farmlandDefId}. A WORK_DONE plot gives its harvest coins and one of its crop (the prop
        /// with the plot's def id) into the backpack, and turns IDLE.</summary>
        private void Harvest(Request request, JsonData data)
        {
            var plot = Find(request, data, FarmMessageType.farmland_harvest, FarmlandState.WORK_DONE);
            if (plot == null)
            {
                return;
            }

            request.account.coin += plot.harvestCoin;
            _backpack.Add(request.account.userId, plot.defId, 1);
            plot.state = FarmlandState.IDLE;
            ReplyPlot(request, FarmMessageType.farmland_harvest, plot);
            NotifyProperty(request, PropId.Coin, request.account.coin);
        }

        /// <summary>data: {farmlandDefId}. A TROUBLED plot is saved: its crop is WORK_DONE.</summary>
        private void Repair(Request request, JsonData data)
        {
            var plot = Find(request, data, FarmMessageType.farmland_govern, FarmlandState.TROUBLED);
            if (plot == null)
            {
                return;
            }

            plot.state = FarmlandState.WORK_DONE;
            ReplyPlot(request, FarmMessageType.farmland_govern, plot);
        }
    }
}
