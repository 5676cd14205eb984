// Game server stand-in: social accounts linked to a signed-in account (e.g. WeChat, provider 7), one
// per provider; linking a provider again replaces its account.
using System.Collections.Generic;
using LitJson;

namespace GameServer
{
    public class SocialService
    {
        /// <summary>userId -> providerId -> {providerId, providerUserId, displayName, imageUrl}.</summary>
        private readonly Dictionary<int, SortedDictionary<string, JsonData>> _connections =
            new Dictionary<int, SortedDictionary<string, JsonData>>();

        public void Register(Dispatcher dispatcher)
        {
            dispatcher.On(FarmMessageType.account_connectSocial, true, ConnectSocial);
            dispatcher.On(FarmMessageType.account_getSocialConnections, true, GetSocialConnections);
        }

        /// <summary>data: {providerId, providerUserId, accessToken, refreshToken, unionId, nickname, imageUrl};
        /// reply: {resultCode 0}.</summary>
        private void ConnectSocial(Request request, JsonData data)
        {
            string providerId = Json.Str(data, "providerId");
            string providerUserId = Json.Str(data, "providerUserId");
            if (string.IsNullOrEmpty(providerId) || string.IsNullOrEmpty(providerUserId)
                || string.IsNullOrEmpty(Json.Str(data, "accessToken")))
            {
                request.Error("BAD_REQUEST", "providerId, providerUserId and accessToken are required.", FarmMessageType.account_connectSocial);
                return;
            }

            var connection = Json.Object();
            connection["providerId"] = providerId;
            connection["providerUserId"] = providerUserId;
            connection["displayName"] = Json.Str(data, "nickname");
            connection["imageUrl"] = Json.Str(data, "imageUrl");
            ConnectionsOf(request.account.userId)[providerId] = connection;

            var reply = Json.Object();
            reply["resultCode"] = 0;
            request.Reply(FarmMessageType.account_connectSocial, reply);
        }

        /// <summary>reply: {connections: [{providerId, providerUserId, displayName, imageUrl}]}.</summary>
        private void GetSocialConnections(Request request, JsonData data)
        {
            var reply = Json.Object();
            reply["connections"] = Json.Array(ConnectionsOf(request.account.userId).Values);
            request.Reply(FarmMessageType.account_getSocialConnections, reply);
        }

        private SortedDictionary<string, JsonData> ConnectionsOf(int userId)
        {
            SortedDictionary<string, JsonData> connections;
            if (!_connections.TryGetValue(userId, out connections))
            {
                connections = new SortedDictionary<string, JsonData>();
                _connections[userId] = connections;
            }

            return connections;
        }
    }
}
