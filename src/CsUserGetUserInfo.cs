/// <summary>
/// Declares no members, while ScUserGetUserInfo holds a PsUserInfo.
/// </summary>
public class CsUserGetUserInfo {
}
