/*
 * Carries two integers, redPacketType and redPacketParam, and no other fields.
 */
using Zalrevik;
public class CsRedGiftQuestState : BasedProtoMsg
{
    public int redPacketType { get; set; }

    public int redPacketParam { get; set; }

}
