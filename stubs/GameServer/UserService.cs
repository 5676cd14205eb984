// Game server stand-in: user messages (enter game, user info).
using LitJson;

namespace GameServer
{
    public class UserService
    {
        public void Register(Dispatcher dispatcher)
        {
            dispatcher.On(FarmMessageType.user_enterGame, true, EnterGame);
            dispatcher.On(FarmMessageType.user_getUserInfo, true, GetUserInfo);
        }

        /// <summary>Replies user_enterGame {}, then user_getUserInfo and farmland_getSpeedUp.</summary>
        private void EnterGame(Request request, JsonData data)
        {
            request.Reply(FarmMessageType.user_enterGame, Json.Object());
            GetUserInfo(request, data);
            request.Reply(FarmMessageType.farmland_getSpeedUp, SpeedUpInfo(request.account));
        }

        /// <summary>reply: {userInfo: {id, nickname, imageUrl, coin, energy}}.</summary>
        private void GetUserInfo(Request request, JsonData data)
        {
            var account = request.account;
            var userInfo = Json.Object();
            userInfo["id"] = account.userId;
            userInfo["nickname"] = account.nickname;
            userInfo["imageUrl"] = account.imageUrl;
            userInfo["coin"] = account.coin;
            userInfo["energy"] = account.energy;

            var reply = Json.Object();
            reply["userInfo"] = userInfo;
            request.Reply(FarmMessageType.user_getUserInfo, reply);
        }

        /// <summary>{speedUpInfo: {remainingSingleTimes, remainingAllTimes}}, the farmland_getSpeedUp reply.</summary>
        public static JsonData SpeedUpInfo(Account account)
        {
            var info = Json.Object();
            info["remainingSingleTimes"] = account.remainingSingleTimes;
            info["remainingAllTimes"] = account.remainingAllTimes;

            var reply = Json.Object();
            reply["speedUpInfo"] = info;
            return reply;
        }
    }
}
