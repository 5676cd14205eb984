/// <summary>
/// One message on the wire, serialized as {"type": opcode, "data": payload}.
/// </summary>
public class MessageObj
{
    public string type { get; set; }
    public object data { get; set; }
}
