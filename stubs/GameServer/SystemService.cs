// Game server stand-in: system messages (keep-alive, game options, client reports).
using System;
using System.Collections.Generic;
using LitJson;

namespace GameServer
{
    public class SystemService
    {
        /// <summary>Game options by option id (value1). 2004: the global speed-up time in seconds.</summary>
        public readonly Dictionary<string, string> gameOptions = new Dictionary<string, string>
        {
            {"2004", "3600"}
        };

        public void Register(Dispatcher dispatcher)
        {
            dispatcher.On(FarmMessageType.system_keepAlive, true, KeepAlive);
            dispatcher.On(FarmMessageType.system_getGpvGameOptions, false, GetGpvGameOptions);
            dispatcher.On(MessageCfg.system_clientReport, false, ClientReport);
        }

        public static long CurrentTimeMillis()
        {
            return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        }

        /// <summary>data: {clientTimeMillis, pingTimeMillis}; reply: {clientTimeMillis, serverTime}.</summary>
        private void KeepAlive(Request request, JsonData data)
        {
            var reply = Json.Object();
            reply["clientTimeMillis"] = Json.Str(data, "clientTimeMillis");
            reply["serverTime"] = CurrentTimeMillis().ToString();
            request.Reply(FarmMessageType.system_keepAlive, reply);
        }

        /// <summary>data: {gameId, runtimePlatform, versionName}; reply: {items: [{optionId, value1, value2}]}.</summary>
        private void GetGpvGameOptions(Request request, JsonData data)
        {
            var items = Json.Array();
            foreach (var option in gameOptions)
            {
                var item = Json.Object();
                item["optionId"] = option.Key;
                item["value1"] = option.Value;
                item["value2"] = "";
                items.Add(item);
            }

            var reply = Json.Object();
            reply["items"] = items;
            request.Reply(FarmMessageType.system_getGpvGameOptions, reply);
        }

        private static readonly string[] ReportFields = {"key", "value", "value2", "value3", "value4", "value5"};

        /// <summary>data: {key, value, value2..value5}; echoed back.</summary>
        private void ClientReport(Request request, JsonData data)
        {
            var reply = Json.Object();
            foreach (var field in ReportFields)
            {
                reply[field] = Json.Str(data, field);
            }

            request.Reply(MessageCfg.system_clientReport, reply);
        }
    }
}
