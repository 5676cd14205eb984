/*
 * Keeps the current account and drives social sign-in. It builds a device-based identifier, picks
 * the provider id for the running platform and sends both through AccountMessageSender. When the
 * server answers, HandleLoginSuccess stores the token in PlayerPrefs, on the account and in
 * AccessTokenHolder, then dispatches AccountLoginSuccess with the account. Initialize, run via
 * PostConstruct, must come first, because it creates the account that HandleLoginSuccess writes
 * into.
 */
using Zalrevik;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.context.api;
using UnityEngine;

public class AccountManager
{
    private const string LocalAccessTokenKey = "AccountManager.LocalAccessToken";
    private const string LocalDeviceGuidKey = "AccountManager.LocalDeviceGuid";

    [Inject]
    public AccountMessageSender messageSender { get; set; }

    [Inject(ContextKeys.CONTEXT_DISPATCHER)]
    public IEventDispatcher contextDispatcher { get; set; }

    [Inject]
    public AppProperties appProperties { get; set; }

    /// <summary>当前账号</summary>
    private Account _account;

    [PostConstruct]
    public void Initialize()
    {
        _account = new Account();
    }

    /// <summary>返回账号是否认证</summary>
    public bool isAccountAuth
    {
        // A fresh account from Initialize has a null token, so this stays false until
        // HandleLoginSuccess stores a non-empty token.
        get { return account != null && !string.IsNullOrEmpty(account.accessToken); }
    }

    /// <summary>当前账号</summary>
    public Account account
    {
        get { return _account; }
        // Assigning null makes isAccountAuth false, and HandleLoginSuccess then has no account to
        // write into.
        set { _account = value; }
    }

    private string localAccessToken
    {
        // PlayerPrefs returns an empty string when the key was never set; RequestLogin treats that
        // as missing.
        get { return PlayerPrefs.GetString(LocalAccessTokenKey); }
        set { PlayerPrefs.SetString(LocalAccessTokenKey, value); }
    }

    private string localDeviceGuid
    {
        get { return PlayerPrefs.GetString(LocalDeviceGuidKey); }
        set { PlayerPrefs.SetString(LocalDeviceGuidKey, value); }
    }

    public void RequestLogin()
    {
        // A stored GUID is reused across launches. Only a missing or blank one is regenerated,
        // e.g. device id "abc" at 12345 ms gives "abc_12345".
        var deviceGuid = localDeviceGuid;
        if (string.IsNullOrWhiteSpace(deviceGuid))
        {
            var currentTimeMillis = GameUtils.CurrentTimeMillis();
            deviceGuid = GetDeviceID() + "_" + currentTimeMillis;
            localDeviceGuid = deviceGuid;
        }
        RequestLoginDeviceGuid(deviceGuid);
    }

    public void RequestLoginDeviceGuid(string deviceGuid)
    {
        // Android's provider is the default, so any platform other than iPhone, the editor
        // included, signs in with the Android provider id.
        var providerId = appProperties.providerAndroid;
        if (Application.platform == RuntimePlatform.Android)
        {
            providerId = appProperties.providerAndroid;
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            providerId = appProperties.providerIos;
        }
        messageSender.CsAccountSignInSocial(providerId, deviceGuid);
    }

    public void RequestLoginDevice()
    {
        // Appending "2" keeps this identifier distinct from the raw device id, e.g. "abc" becomes
        // "abc2".
        var deviceGuid = GetDeviceID() + "2";
        // Same platform choice as in RequestLoginDeviceGuid; the two copies must agree.
        var providerId = appProperties.providerAndroid;
        if (Application.platform == RuntimePlatform.Android)
        {
            providerId = appProperties.providerAndroid;
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            providerId = appProperties.providerIos;
        }
        messageSender.CsAccountSignInSocial(providerId, deviceGuid);
    }

    private string GetDeviceID()
    {
        return SystemInfo.deviceUniqueIdentifier;
    }

    public void HandleLoginSuccess(ScAccountSignInSocial payload)
    {
        // The token is persisted, set on the account and in AccessTokenHolder before the dispatch,
        // so success listeners see it everywhere.
        localAccessToken = payload.accessToken;
        account.accessToken = payload.accessToken;
        account.userId = ConvertUtils.ConvertTo<int>(payload.userId);
        AccessTokenHolder.accessToken = payload.accessToken;
        contextDispatcher.Dispatch(FarmEventType.AccountLoginSuccess, account);
    }
}
