using Zalrevik;

namespace RedGift {

	/// <summary>
	/// 用于配置一些不便写入config.json的参数
	/// </summary>
	public class RedGiftProperties {

		/// <summary>
		/// Defaults to HbType.amount. Callers can override this and the other defaults here, since every
		/// property has a public setter.
		/// </summary>
		public int hbType {
			get;
			set;
		} = (int) HbType.amount;

		public string providerAndroid {
			get;
			set;
		} = "60";

		public string providerIos {
			get;
			set;
		} = "61";

		/// <summary>
		/// There is no default. It must be set before RequestGpvOptions sends it.
		/// </summary>
		public string runtimePlatform {
			get;
			set;
		}

		public string ruleFileUrl {
			get;
			set;
		} = "https://app.example/privacy_policy/notice.html";

		public string gpvOptionGameId {
			get;
			set;
		} = "ball2k";

		/// <summary>
		/// There is no default. It is sent as-is in the remote option request.
		/// </summary>
		public string versionName {
			get;
			set;
		}
	}
}
