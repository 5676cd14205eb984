/*
 * Carries a redPacketToken string, a field also on ScRedGiftQuestState, and an integer giveUpFlag.
 */
using Zalrevik;
public class CsRedGiftOpenReward : BasedProtoMsg
{
    public string redPacketToken { get; set; }
    public int giveUpFlag { get; set; }

}
