// Game server stand-in: the hall's rewards. The chest and the transport car each pay coins, asked
// for after the player has watched a rewarded ad.
using LitJson;

namespace GameServer
{
    public class HallService
    {
        /// <summary>Coins that one chest and one transport car pay.</summary>
        public const int ChestRewardCoin = 50, TransportCarRewardCoin = 30;

        public void Register(Dispatcher dispatcher)
        {
            dispatcher.On(FarmMessageType.hall_getChestReward, true, (request, data) => Reward(request, FarmMessageType.hall_getChestReward, ChestRewardCoin));
            dispatcher.On(FarmMessageType.hall_getTransportCarReward, true, (request, data) => Reward(request, FarmMessageType.hall_getTransportCarReward, TransportCarRewardCoin));
        }

        /// <summary>data: {}; reply: {coin}, the coins paid, then the new coin count.</summary>
        private static void Reward(Request request, string type, int coin)
        {
            request.account.coin += coin;
            var reply = Json.Object();
            reply["coin"] = coin;
            request.Reply(type, reply);
            FarmlandService.NotifyProperty(request, PropId.Coin, request.account.coin);
        }
    }
}
