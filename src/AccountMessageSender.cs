/*
 * Builds account sign-in requests and sends them to the server. The social variant adds platform,
 * package name and app version.
 */
using UnityEngine;

public class AccountMessageSender : BasedMessageSender
{
    [Inject]
    public AppProperties appProperties { get; set; }

    /// <summary>
    /// Both arguments default to null and are copied unchanged into the request.
    /// </summary>
    public void CsAccountSignInSocial(string providerId = null, string providerUserId = null)
    {
        var cs = new CsAccountSignInSocial();
        cs.providerId = providerId;
        cs.providerUserId = providerUserId;
        cs.runtimePlatform = appProperties.runtimePlatform;
        cs.packageName = Application.identifier;
        cs.versionName = Application.version;
        cs.hbType = 0;
        // Social sign-in goes directly through messageChannel, while the token sign-in below uses
        // the inherited SendMessage.
        messageChannel.SendMessage(cs);
    }

    public void CsAccountSignInAccessToken(string accessToken)
    {
        var cs = new CsAccountSignInAccessToken();
        cs.accessToken = accessToken;
        SendMessage(cs);
    }
}
