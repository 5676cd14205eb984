/// <summary>
/// userId stays 0 until a login succeeds; accessToken stays null until then.
/// </summary>
public class Account {

    public string accessToken { get; set; }

    public int userId { get; set; } = 0;
}
