/*
 * One withdrawal order record: a string id and creation time, a user id, an amount kept as a
 * string rather than the double in CsRedGiftExchange, the payout contact fields, a success time
 * and an integer success flag.
 */
using Zalrevik;

public class PsRedGiftGemOrder : BasedProtoMsg
{
    public string id { get; set; }
    public string createdAt { get; set; }
    public int userId { get; set; }
    public string amount { get; set; }
    public string alipayAccount { get; set; }
    public string realName { get; set; }
    public string mobilePhone { get; set; }
    public string successTime { get; set; }
    public int successFlag { get; set; }

}
