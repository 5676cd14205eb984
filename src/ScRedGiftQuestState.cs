/*
 * Carries a state code, a red packet type and the redPacketToken string.
 */
using Zalrevik;
public class ScRedGiftQuestState : BasedProtoMsg
{
    public int stateCode { get; set; }
    public int redPacketType { get; set; }
    public string redPacketToken { get; set; }
}
