/// <summary>
/// What happened to an ad: shown, rewarded, clicked or closed.
/// </summary>
public enum AdsActionType
{
    Shown,
    Rewarded,
    Clicked,
    Closed
}
