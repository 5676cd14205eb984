/*
 * Carries an access token plus a userId typed as System.Object, not int as in
 * ScAccountSignInAccessToken.
 */
using System;
public class ScAccountSignInSocial : BasedProtoMsg {
    public string accessToken { get; set; }
    public Object userId { get; set; }

}
