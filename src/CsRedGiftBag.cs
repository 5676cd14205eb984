/*
 * Subclass of BasedProtoMsg that declares no fields of its own.
 */
using Zalrevik;
public class CsRedGiftBag : BasedProtoMsg
{
}
