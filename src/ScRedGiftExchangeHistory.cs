/*
 * Lists PsRedGiftGemOrder records in orders, null until assigned.
 */
using System.Collections.Generic;
using Zalrevik;
public class ScRedGiftExchangeHistory : BasedProtoMsg
{
    public List<PsRedGiftGemOrder> orders { get; set; }

}
