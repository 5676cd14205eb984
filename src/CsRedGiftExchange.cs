/*
 * Carries a double amount plus payout account, real name and mobile phone strings.
 */
using Zalrevik;
public class CsRedGiftExchange : BasedProtoMsg
{
    public double amount { get; set; }
    public string alipayAccount { get; set; }
    public string realName { get; set; }
    public string mobilePhone { get; set; }
}
