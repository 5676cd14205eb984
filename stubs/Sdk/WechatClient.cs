// Stand-in for the WeChat client (a sign-in service): no WeChat app or server is reached. Authorize
// grants a one-use code, the code buys an access token for this device's WeChat user, and the token
// reads that user's profile; each step answers the listener at once.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

namespace Zalrevik
{
    /// <summary>One answer of the client; isSuccess false carries nothing else.</summary>
    public class WechatResponse
    {
        public bool isSuccess { get; set; }
        public string code { get; set; }
        public string accessToken { get; set; }
        public string refreshToken { get; set; }
        public string openid { get; set; }
        public string unionid { get; set; }
        public string nickname { get; set; }
        public string headimgurl { get; set; }

        public override string ToString()
        {
            return string.Format("WechatResponse(isSuccess={0}, openid={1}, nickname={2})", isSuccess, openid, nickname);
        }
    }

    public interface IWechatListener
    {
        void OnAuthorizeResult(WechatResponse response);
        void OnAccessToken(WechatResponse response);
        void OnUserInfo(WechatResponse response);
    }

    public interface IWechatClient
    {
        void Initialize(string appId, string appSecret);
        void SetListener(IWechatListener listener);
        void Authorize();
        void ExchangeAccessToken(string code);
        void GetUserInfo(string accessToken, string openid);
    }

    public static class WechatClientFactory
    {
        public static IWechatClient BuildWechatClient()
        {
            return new WechatClient();
        }
    }

    internal class WechatClient : IWechatClient
    {
        private string _appId;
        private IWechatListener _listener;
        private readonly HashSet<string> _codes = new HashSet<string>();
        /// <summary>Access token -> the openid it was granted for.</summary>
        private readonly Dictionary<string, string> _tokens = new Dictionary<string, string>();

        public void Initialize(string appId, string appSecret)
        {
            // Without an app id (and its secret) the app is not registered, and every step fails.
            _appId = string.IsNullOrEmpty(appSecret) ? null : appId;
        }

        public void SetListener(IWechatListener listener)
        {
            _listener = listener;
        }

        /// <summary>The user of this device agrees at once.</summary>
        public void Authorize()
        {
            var response = new WechatResponse();
            if (!string.IsNullOrEmpty(_appId))
            {
                response.isSuccess = true;
                response.code = NewSecret();
                _codes.Add(response.code);
            }
            _listener?.OnAuthorizeResult(response);
        }

        public void ExchangeAccessToken(string code)
        {
            var response = new WechatResponse();
            if (code != null && _codes.Remove(code))
            {
                response.isSuccess = true;
                response.openid = OpenId();
                response.unionid = UnionId();
                response.accessToken = NewSecret();
                response.refreshToken = NewSecret();
                _tokens[response.accessToken] = response.openid;
            }
            _listener?.OnAccessToken(response);
        }

        public void GetUserInfo(string accessToken, string openid)
        {
            var response = new WechatResponse();
            string granted;
            if (accessToken != null && _tokens.TryGetValue(accessToken, out granted) && granted == openid)
            {
                response.isSuccess = true;
                response.openid = openid;
                response.unionid = UnionId();
                response.nickname = "微信用户" + openid.Substring(openid.Length - 4);
                response.headimgurl = "";
            }
            _listener?.OnUserInfo(response);
        }

        private static string NewSecret()
        {
            return Guid.NewGuid().ToString("N");
        }

        /// <summary>The device's user as this app sees them (an openid is per app).</summary>
        private string OpenId()
        {
            return "o" + Hash(_appId + "/" + SystemInfo.deviceUniqueIdentifier);
        }

        /// <summary>The device's user across apps.</summary>
        private static string UnionId()
        {
            return "u" + Hash(SystemInfo.deviceUniqueIdentifier);
        }

        private static string Hash(string text)
        {
            byte[] hash = SHA256.HashData(Encoding.UTF8.GetBytes(text));
            return Convert.ToHexString(hash, 0, 14).ToLowerInvariant();
        }
    }
}
