// Game server stand-in: the opcodes it answers, as the client's FarmMessageType spells them.
namespace GameServer
{
    public static class MessageTypes
    {
        public const string account_signInSocial = "account_sign_in_social";

        public const string system_keepAlive = "system_keep_alive";
        public const string system_error = "system_error";
        public const string system_getGpvGameOptions = "system_getGpvGameOptions";
        public const string system_clientReport = "system_clientReport";

        public const string user_enterGame = "user_enterGame";
        public const string user_getUserInfo = "user_getUserInfo";
        public const string user_notifyPropertyUpdated = "user_notifyPropertyUpdated";

        public const string farmland_getSpeedUp = "farmland_getSpeedUp";
        public const string farmland_getFarmlandList = "farmland_getFarmlandList";
        public const string farmland_plant = "farmland_plant";
        public const string farmland_unlock = "farmland_unlock";
        public const string farmland_speedUp = "farmland_speedUp";
        public const string farmland_speedUpAll = "farmland_speedUpAll";
        public const string farmland_harvest = "farmland_harvest";
        public const string farmland_repair = "farmland_repair";
    }
}
