/*
 * Another BasedProtoMsg subclass with no fields; only its type sets it apart.
 */
using Zalrevik;
public class CsRedGiftExchangeHistory : BasedProtoMsg
{
}
