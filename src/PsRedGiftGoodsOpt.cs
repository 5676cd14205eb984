/*
 * A double amount and an integer type, listed as withdrawalOpts in PsRedGiftBag.
 */
using Zalrevik;

public class PsRedGiftGoodsOpt : BasedProtoMsg
{
    public double amount { get; set; }
    public int type { get; set; }

}
