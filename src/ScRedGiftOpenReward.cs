/*
 * Carries a result code, a double red packet amount, the wallet and an integer giveUpFlag.
 */
using Zalrevik;
public class ScRedGiftOpenReward : BasedProtoMsg
{
    public int resultCode { get; set; }
    public double redPacketAmount { get; set; }
    public PsRedGiftBag wallet { get; set; }
    public int giveUpFlag { get; set; }
}
