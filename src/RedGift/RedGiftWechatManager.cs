/*
 * Drives WeChat authorization for the red gift account. Initialize builds the client with the app
 * id and secret from the environment and attaches a nested listener. After Authorize, each
 * successful callback starts the next step, going from code to access token to user info. The last
 * step packs the tokens and profile into a CsAccountConnectSocial that RedGiftManager sends on.
 * Any failed step stops the chain without notice.
 */
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using Zalrevik;

namespace RedGift {
	public class RedGiftWechatManager {

		[Inject(ContextKeys.CONTEXT_DISPATCHER)]
		public IEventDispatcher dispatcher {
			get;
			set;
		}

		[Inject]
		public IEnvironment environment {
			get;
			set;
		}

		private IWechatClient _wechatClient;
		private RedGiftWechatListener _listener;
		private WechatResponse _accessToken;
		private WechatResponse _userInfo;

		[PostConstruct]
		public void Initialize() {
			_wechatClient = WechatClientFactory.BuildWechatClient();
			var appId = environment["social.wechat.app-id"];
			var appSecret = environment["social.wechat.app-secret"];
			_wechatClient.Initialize(appId, appSecret);
			_listener = new RedGiftWechatListener(this);
			_wechatClient.SetListener(_listener);
		}

		public void Authorize() {
			_wechatClient.Authorize();
		}

		private class RedGiftWechatListener : IWechatListener {
			private RedGiftWechatManager _manager;

			public RedGiftWechatListener(RedGiftWechatManager manager) {
				_manager = manager;
			}

			public void OnAuthorizeResult(WechatResponse response) {
				Debug.Log($"RedGift Wechat OnAuthorizeResult ${response}");
				if (!response.isSuccess) {
					return;
				}
				_manager._wechatClient.ExchangeAccessToken(response.code);
			}

			public void OnAccessToken(WechatResponse response) {
				Debug.Log($"RedGift Wechat OnAccessToken ${response}");
				if (!response.isSuccess) {
					return;
				}
				// The token response is kept because OnUserInfo reads its access and refresh
				// tokens later, so user info has to arrive after this point.
				_manager._accessToken = response;
				_manager._wechatClient.GetUserInfo(response.accessToken, response.openid);
			}

			public void OnUserInfo(WechatResponse response) {
				Debug.Log($"RedGift Wechat OnUserInfo ${response}");
				if (!response.isSuccess) {
					return;
				}
				_manager._userInfo = response;

				var connectSocial = new CsAccountConnectSocial();
				// Provider id "7" is the key that RedGiftManager.OnSocialUserConnections looks up
				// to report this connection back.
				connectSocial.providerId = "7";
				connectSocial.accessToken = _manager._accessToken.accessToken;
				connectSocial.refreshToken = _manager._accessToken.refreshToken;
				connectSocial.providerUserId = _manager._userInfo.openid;
				connectSocial.nickname = _manager._userInfo.nickname;
				connectSocial.imageUrl = _manager._userInfo.headimgurl;
				connectSocial.unionId = _manager._userInfo.unionid;

				_manager.dispatcher.Dispatch(RedGiftEvents.SocialConnectReq, connectSocial);
			}
		}
	}
}
