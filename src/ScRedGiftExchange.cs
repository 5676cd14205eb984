/*
 * Carries a PsRedGiftGemOrder withdrawal order and a PsRedGiftBag wallet.
 */
using Zalrevik;
public class ScRedGiftExchange : BasedProtoMsg
{
    public PsRedGiftGemOrder withdrawalOrder { get; set; }
    public PsRedGiftBag wallet { get; set; }

}
