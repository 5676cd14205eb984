using UnityEngine;

namespace RedGift
{
    /// <summary>
    /// Sends the red-gift module's messages: sign-in, keep-alive (the system sender's), wallet, quest states, packets,
    /// cash-out history and social connections.
    /// </summary>
    public class Ball2kMessageSender : TinyFarm.System.SystemMessageSender
    {
        [Inject]
        public RedGiftProperties redGiftProperties { get; set; }

        /// <summary>
        /// Null ids sign this device in: the platform's provider from RedGiftProperties (Android's
        /// on any other platform) and the device id.
        /// </summary>
        public void CsAccountSignInSocial(string providerId, string providerUserId)
        {
            var cs = new CsAccountSignInSocial();
            cs.providerId = providerId ?? (Application.platform == RuntimePlatform.IPhonePlayer
                ? redGiftProperties.providerIos
                : redGiftProperties.providerAndroid);
            cs.providerUserId = providerUserId ?? SystemInfo.deviceUniqueIdentifier;
            cs.runtimePlatform = redGiftProperties.runtimePlatform;
            cs.packageName = Application.identifier;
            cs.versionName = redGiftProperties.versionName;
            cs.hbType = redGiftProperties.hbType;
            SendMessage(cs);
        }

        public void CsRedGiftBag()
        {
            SendMessage(new CsRedGiftBag());
        }

        public void CsAccountGetSocialConnections()
        {
            SendMessage(new CsAccountGetSocialConnections());
        }

        public void CsRedGiftQuestState(int redPacketType, int redPacketParam)
        {
            var cs = new CsRedGiftQuestState();
            cs.redPacketType = redPacketType;
            cs.redPacketParam = redPacketParam;
            SendMessage(cs);
        }

        /// <summary>
        /// giveUpFlag: 0 accepts the packet, 1 gives it up.
        /// </summary>
        public void CsRedGiftOpenReward(string redPacketToken, int giveUpFlag)
        {
            var cs = new CsRedGiftOpenReward();
            cs.redPacketToken = redPacketToken;
            cs.giveUpFlag = giveUpFlag;
            SendMessage(cs);
        }

        public void CsRedGiftExchangeHistory()
        {
            SendMessage(new CsRedGiftExchangeHistory());
        }
    }
}
