/// <summary>
/// Wraps one PsUserInfo in its userInfo property.
/// </summary>
public class ScUserGetUserInfo {
     public PsUserInfo userInfo { get; set; }

}
