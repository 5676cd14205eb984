// Game server stand-in: routes each {type, data} of a request to the handler of its opcode and
// gathers the replies; refusals come back as system_error.
using System;
using System.Collections.Generic;
using LitJson;

namespace GameServer
{
    public delegate void MessageHandler(Request request, JsonData data);

    /// <summary>One HTTP request: the signed-in account (if any) and the replies gathered so far.</summary>
    public class Request
    {
        private readonly JsonData _replies = Json.Array();

        public Account account { get; set; }

        public void Reply(string type, JsonData data)
        {
            var message = Json.Object();
            message["type"] = type;
            message["data"] = data;
            _replies.Add(message);
        }

        public void Error(string code, string message, string rawMessage)
        {
            var data = Json.Object();
            data["code"] = code;
            data["message"] = message;
            data["rawMessage"] = rawMessage;
            Reply(FarmMessageType.system_error, data);
        }

        public string ToJson()
        {
            return _replies.ToJson();
        }
    }

    public class Dispatcher
    {
        private class Route
        {
            public bool needsAccount;
            public MessageHandler handler;
        }

        private readonly Dictionary<string, Route> _routes = new Dictionary<string, Route>();

        public Accounts accounts { get; } = new Accounts();

        public Dispatcher()
        {
            accounts.Register(this);
            var system = new SystemService();
            system.Register(this);
            new UserService().Register(this);
            var backpack = new BackpackService();
            backpack.Register(this);
            new FarmlandService(system, backpack).Register(this);
            var redGift = new RedGiftService();
            redGift.Register(this);
            new SocialService().Register(this);
            new ArenaService(redGift).Register(this);
            new HallService().Register(this);
        }

        public void On(string type, bool needsAccount, MessageHandler handler)
        {
            _routes[type] = new Route {needsAccount = needsAccount, handler = handler};
        }

        /// <summary>Runs the handler after the one already routed for the type, in the same request.</summary>
        public void After(string type, MessageHandler handler)
        {
            var first = _routes[type].handler;
            _routes[type].handler = (request, data) =>
            {
                first(request, data);
                handler(request, data);
            };
        }

        /// <summary>Answers one request body (a JSON array of {type, data}) with a JSON array.</summary>
        public string Handle(string accessToken, string body)
        {
            var request = new Request {account = accounts.ByToken(accessToken)};
            JsonData messages;
            try
            {
                messages = JsonMapper.ToObject(body);
            }
            catch (Exception e)
            {
                request.Error("BAD_REQUEST", "The body is not JSON: " + e.Message, body);
                return request.ToJson();
            }

            if (!messages.IsArray)
            {
                request.Error("BAD_REQUEST", "The body must be a JSON array of {type, data}.", body);
                return request.ToJson();
            }

            foreach (JsonData message in messages)
            {
                string type = Json.Str(message, "type");
                Route route;
                if (type == null || !_routes.TryGetValue(type, out route))
                {
                    request.Error("UNKNOWN_MESSAGE_TYPE", "Unknown message type: " + type, type);
                }
                else if (route.needsAccount && request.account == null)
                {
                    request.Error("INVALID_ACCESS_TOKEN", "Sign in first: the access token is missing or unknown.", type);
                }
                else
                {
                    try
                    {
                        route.handler(request, Json.Get(message, "data"));
                    }
                    catch (Exception e)
                    {
                        request.Error("BAD_REQUEST", e.Message, type);
                    }
                }
            }

            return request.ToJson();
        }
    }

    /// <summary>Small helpers over LitJson's JsonData.</summary>
    public static class Json
    {
        public static JsonData Object()
        {
            var data = new JsonData();
            data.SetJsonType(JsonType.Object);
            return data;
        }

        public static JsonData Array()
        {
            var data = new JsonData();
            data.SetJsonType(JsonType.Array);
            return data;
        }

        public static JsonData Array(IEnumerable<JsonData> items)
        {
            var data = Array();
            foreach (var item in items)
            {
                data.Add(item);
            }
            return data;
        }

        public static JsonData Get(JsonData data, string key)
        {
            return data != null && data.IsObject && data.ContainsKey(key) ? data[key] : null;
        }

        /// <summary>A field as a string (numbers too), or null when absent.</summary>
        public static string Str(JsonData data, string key)
        {
            var value = Get(data, key);
            if (value == null)
            {
                return null;
            }

            return value.IsString ? (string) value : value.ToJson();
        }
    }
}
