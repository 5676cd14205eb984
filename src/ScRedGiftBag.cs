/*
 * Wraps one PsRedGiftBag under the property name wallet.
 */
using Zalrevik;
public class ScRedGiftBag : BasedProtoMsg
{
    public PsRedGiftBag wallet { get; set; }

}
