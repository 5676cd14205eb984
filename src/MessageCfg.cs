/*
 * Fills the shared TwoWayMessageMapping with the game's opcodes, pairing each with the class a
 * request is written from and the class a reply is read into. DoContextConfig takes the mapping
 * from the injection binder, so NetworkCfg, which binds it as a singleton, has to have run first.
 * Because it is a singleton, ArenaConfiguration adds its pairs to this same instance. Most opcodes
 * come from FarmMessageType; the report and red-gift ones are constants declared here.
 */
using strange.extensions.context.impl;

/// <summary>
/// Registers each opcode that crosses the network with its client-to-server and server-to-client
/// classes. A null class means no message of that direction.
/// </summary>
public class MessageCfg
{
    /// <summary>
    /// Not in FarmMessageType: only SdkManager sends it, through SystemMessageSender.
    /// </summary>
    public const string system_clientReport = "system_clientReport";

    /// <summary>
    /// The red-gift opcodes (RedGiftManager's messages), named module_action like FarmMessageType's.
    /// </summary>
    public const string redGift_getBag = "redGift_getBag";
    /// <summary>
    /// Each red-gift value is the same as its constant's name, so code can use either one.
    /// </summary>
    public const string redGift_getQuestState = "redGift_getQuestState";
    public const string redGift_openReward = "redGift_openReward";
    public const string redGift_exchange = "redGift_exchange";
    public const string redGift_getExchangeHistory = "redGift_getExchangeHistory";

    public void DoContextConfig(MVCSContext context)
    {
        // Takes the singleton instance rather than making a new one, so every config that maps
        // opcodes adds to the same table.
        var mapping = context.injectionBinder.GetInstance<TwoWayMessageMapping>();

        // Sign-in and social-connection opcodes; each one has both a request class and a reply
        // class.
        mapping.AddMapping(FarmMessageType.account_signInSocial, typeof(CsAccountSignInSocial), typeof(ScAccountSignInSocial));
        mapping.AddMapping(FarmMessageType.account_connectSocial, typeof(CsAccountConnectSocial), typeof(ScAccountConnectSocial));
        mapping.AddMapping(FarmMessageType.account_getSocialConnections, typeof(CsAccountGetSocialConnections), typeof(ScAccountGetSocialConnections));
        mapping.AddMapping(FarmMessageType.account_signInAccessToken, typeof(CsAccountSignInAccessToken), typeof(ScAccountSignInAccessToken));

        mapping.AddMapping(FarmMessageType.system_keepAlive, typeof(CsSystemKeepAlive), typeof(ScSystemKeepAlive));
        // A server-only push: errors arrive under this opcode without any request being sent.
        mapping.AddMapping(FarmMessageType.system_error, null, typeof(ScSystemError));
        mapping.AddMapping(FarmMessageType.system_getGpvGameOptions, typeof(CsSystemGetGpvGameOptions), typeof(ScSystemGetGpvGameOptions));
        // The client-report opcode uses this class's own constant, not FarmMessageType, but maps
        // in both directions like the opcodes around it.
        mapping.AddMapping(system_clientReport, typeof(CsSystemClientReport), typeof(ScSystemClientReport));

        mapping.AddMapping(FarmMessageType.user_enterGame, typeof(CsUserEnterGame), typeof(ScUserEnterGame));
        mapping.AddMapping(FarmMessageType.user_getUserInfo, typeof(CsUserGetUserInfo), typeof(ScUserGetUserInfo));
        // Pushed by the server when the user's properties change; the client sends nothing under
        // this opcode.
        mapping.AddMapping(FarmMessageType.user_notifyPropertyUpdated, null, typeof(ScUserNotifyPropertyUpdated));

        mapping.AddMapping(FarmMessageType.farmland_getFarmlandList, typeof(CsFarmlandGetList), typeof(ScFarmlandGetList));
        mapping.AddMapping(FarmMessageType.farmland_plant, typeof(CsFarmlandPlant), typeof(ScFarmlandPlant));
        mapping.AddMapping(FarmMessageType.farmland_unlock, typeof(CsFarmlandUnlock), typeof(ScFarmlandUnlock));
        mapping.AddMapping(FarmMessageType.farmland_speedUp, typeof(CsFarmlandSpeedUp), typeof(ScFarmlandSpeedUp));
        // Also hall_globalSpeedUp, which is the same opcode.
        mapping.AddMapping(FarmMessageType.farmland_speedUpAll, typeof(CsFarmlandSpeedUpAll), typeof(ScFarmlandSpeedUpAll));
        mapping.AddMapping(FarmMessageType.farmland_harvest, typeof(CsFarmlandHarvest), typeof(ScFarmlandHarvest));
        // The govern opcode pairs with the Repair classes; the opcode and the class names differ.
        mapping.AddMapping(FarmMessageType.farmland_govern, typeof(CsFarmlandRepair), typeof(ScFarmlandRepair));
        mapping.AddMapping(FarmMessageType.farmland_getSpeedUp, typeof(CsFarmlandGetSpeedUp), typeof(ScFarmlandGetSpeedUp));

        // The warehouse opcode maps to the backpack item-list classes.
        mapping.AddMapping(FarmMessageType.wareHouse_getBag, typeof(CsBackpackGetItemList), typeof(ScBackpackGetItemList));

        // Red-gift bag, quest state, reward, exchange and history, all two-way and keyed by the
        // constants above.
        mapping.AddMapping(redGift_getBag, typeof(CsRedGiftBag), typeof(ScRedGiftBag));
        mapping.AddMapping(redGift_getQuestState, typeof(CsRedGiftQuestState), typeof(ScRedGiftQuestState));
        mapping.AddMapping(redGift_openReward, typeof(CsRedGiftOpenReward), typeof(ScRedGiftOpenReward));
        mapping.AddMapping(redGift_exchange, typeof(CsRedGiftExchange), typeof(ScRedGiftExchange));
        mapping.AddMapping(redGift_getExchangeHistory, typeof(CsRedGiftExchangeHistory), typeof(ScRedGiftExchangeHistory));

    }
}
