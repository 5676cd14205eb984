// Game server stand-in: accounts and access tokens. A provider + provider user id makes one
// account; signing in again with the same pair returns the same user and token.
using System;
using System.Collections.Generic;
using LitJson;

namespace GameServer
{
    /// <summary>One player's state kept in memory; the other services keep theirs by user id.</summary>
    public class Account
    {
        public int userId;
        public string accessToken;

        public string nickname;
        public string imageUrl = "";
        public int coin = 100;
        public int energy = 5;

        /// <summary>Speed-ups left: single plot, and all plots at once.</summary>
        public int remainingSingleTimes = 10;
        public int remainingAllTimes = 3;
    }

    public class Accounts
    {
        private readonly Dictionary<string, Account> _byProviderUser = new Dictionary<string, Account>();
        private readonly Dictionary<string, Account> _byToken = new Dictionary<string, Account>();
        private int _nextUserId = 100001;

        public void Register(Dispatcher dispatcher)
        {
            dispatcher.On(FarmMessageType.account_signInSocial, false, SignInSocial);
        }

        public Account ByToken(string accessToken)
        {
            Account account;
            return accessToken != null && _byToken.TryGetValue(accessToken, out account) ? account : null;
        }

        /// <summary>data: {providerId, providerUserId, runtimePlatform, packageName, versionName, hbType}
        /// reply: {accessToken, userId}.</summary>
        private void SignInSocial(Request request, JsonData data)
        {
            string providerId = Json.Str(data, "providerId");
            string providerUserId = Json.Str(data, "providerUserId");
            if (string.IsNullOrEmpty(providerId) || string.IsNullOrEmpty(providerUserId))
            {
                request.Error("BAD_REQUEST", "providerId and providerUserId are required.", FarmMessageType.account_signInSocial);
                return;
            }

            string key = providerId + "/" + providerUserId;
            Account account;
            if (!_byProviderUser.TryGetValue(key, out account))
            {
                account = new Account
                {
                    userId = _nextUserId++,
                    accessToken = Guid.NewGuid().ToString("N")
                };
                account.nickname = "farmer" + account.userId;
                _byProviderUser[key] = account;
                _byToken[account.accessToken] = account;
            }

            // Later messages of the same request act as this account.
            request.account = account;

            var reply = Json.Object();
            reply["accessToken"] = account.accessToken;
            reply["userId"] = account.userId;
            request.Reply(FarmMessageType.account_signInSocial, reply);
        }
    }
}
