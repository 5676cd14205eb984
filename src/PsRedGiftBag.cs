/*
 * Wallet state: a double balance, a withdrawal record flag, two more withdrawal amounts, and a
 * list of PsRedGiftGoodsOpt options.
 */
using System.Collections.Generic;
using Zalrevik;

public class PsRedGiftBag : BasedProtoMsg
{
    public double balance { get; set; }
    public int withdrawalRecordFlag { get; set; }
    public double minWithdrawalAmount { get; set; }
    public double moreXWithdrawalAmount { get; set; }
    public List<PsRedGiftGoodsOpt> withdrawalOpts { get; set; }

}
