/// <summary>
/// Public fields for a user's id, nickname, image URL, coin and energy.
/// </summary>
public class PsUserInfo {
    public int id;
	public string nickname;
	public string imageUrl;
	public int coin;
	public int energy;

}
