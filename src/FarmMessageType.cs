/// <summary>
/// String keys for messages on the message dispatcher, grouped by feature prefix. Handlers register
/// with AddListener under these keys and senders dispatch them, so both sides must use the same
/// field. Some values differ from their field names, so match by field. hall_globalSpeedUp copies
/// farmland_speedUpAll, so the two names share one key, and a listener on either receives messages
/// sent under both.
/// </summary>
public class FarmMessageType
{
    /// <summary>
    /// The value uses underscores (account_sign_in_social), unlike the field name.
    /// </summary>
    public static readonly string account_signInSocial = "account_sign_in_social";
    public static readonly string account_connectSocial = "account_connectSocial";
    public static readonly string account_getSocialConnections = "account_getSocialConnections";
    public static readonly string account_signInAccessToken = "account_signInAccessToken";

    /// <summary>
    /// The value is system_keep_alive, not system_keepAlive.
    /// </summary>
    public static readonly string system_keepAlive = "system_keep_alive";

    public static readonly string system_error = "system_error";  // err
  
    public static readonly string system_getGpvGameOptions = "system_getGpvGameOptions";

    public static readonly string user_enterGame = "user_enterGame";

    public static readonly string user_getUserInfo = "user_getUserInfo";  // user/getUserInfo
    public static readonly string user_notifyPropertyUpdated = "user_notifyPropertyUpdated"; // notify/user/propertyUpdated

    public static readonly string farmland_getFarmlandList = "farmland_getFarmlandList"; // farmland/getFarmlandList

    public static readonly string farmland_plant = "farmland_plant";  // farmland/plant
    public static readonly string farmland_unlock = "farmland_unlock"; // farmland/unlock
    public static readonly string farmland_speedUp = "farmland_speedUp";   // farmland/speedup
    /// <summary>
    /// This must stay above hall_globalSpeedUp: static readonly initializers run in textual order,
    /// so an alias placed earlier would copy null.
    /// </summary>
    public static readonly string farmland_speedUpAll = "farmland_speedUpAll"; // farmland/speedupAll
    public static readonly string farmland_harvest = "farmland_harvest"; //farmland/harvest

    /// <summary>
    /// The field says govern, but the key it holds is farmland_repair.
    /// </summary>
    public static readonly string farmland_govern = "farmland_repair"; //farmland/repair

    public static readonly string farmland_getSpeedUp = "farmland_getSpeedUp";


    /**
     * 全局加速
     */
    public static readonly string hall_globalSpeedUp = farmland_speedUpAll;
    public static readonly string hall_getTransportCarReward = "hall_getTransportCarReward";
    public static readonly string hall_getChestReward = "hall_getChestReward";

    public static readonly string dailyQuest_getProgress = "dailyQuest_getProgress";
    public static readonly string dailyQuest_takeReward = "dailyQuest_takeReward";

    public static readonly string orderForm_getOrder = "orderForm_getOrder";
    public static readonly string orderForm_takeOrderReward = "orderForm_takeOrderReward";
    public static readonly string orderForm_getRecord = "orderForm_getRecord";


    /**
     * 签到
     */
    public static readonly string checkin_getProgress = "checkin_getProgress";

    /// <summary>
    /// BoosterMessageSender sends this key and BoosterMessageHandler listens for it.
    /// </summary>
    public static readonly string booster_getProgress = "booster_getProgress";

    /// <summary>
    /// The key is backpack_getItemList. WareHouseMessageSender sends it and WareHouseMessageHandler
    /// listens for it.
    /// </summary>
    public static readonly string wareHouse_getBag = "backpack_getItemList";

    public static readonly string lottery_getRewardList = "lottery_getRewardList";
    public static readonly string lottery_getBagList = "lottery_getBagList";

    public static readonly string steal_getStealList = "steal_getStealList";
    public static readonly string steal_getRecordList = "steal_getRecordList";





}
