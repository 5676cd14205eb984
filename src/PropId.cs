/// <summary>
/// Integer ids for the coin, energy and rewarded-video-ad props.
/// </summary>
public class PropId
{
    public const int Coin = 2001; //// coin
    public const int Energy = 2002; // energy
    public const int RewardVideoAd = 3001;

}
