/// <summary>
/// Holds one order record's name, time, reward and state.
/// </summary>
public class OrderReocrdCalss
{
    public string orderName { get; set; }
    public string time { get; set; }
    public float reward { get; set; }
    public string state { get; set; }
}
