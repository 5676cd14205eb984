/*
 * Owns the player record: it loads the record lazily from PlayerPrefs as JSON on first access,
 * caches it and writes it back on save. Server data reaches it through UpdateFromMsg,
 * UpdateProperties and UpdateSpeedUpTimes, which change the cached Player and dispatch
 * PlayerInfoUpdated with it. These update methods don't write to PlayerPrefs themselves, so a
 * later SavePlayer call is what persists them.
 */
using LitJson;
using System;
using UnityEngine;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;

public class PlayerManager
{
    private const string PlayerDataKey = "PlayerDataKey";

    private Player _player;

    [Inject]
    public TFGameOption gameOptions { get; set; }

    [Inject(ContextKeys.CONTEXT_DISPATCHER)]
    public IEventDispatcher contextDispatcher { get; set; }

    [Inject]
    public GameDefManager gameDefManager { get; set; }

    public Player player
    {
        get
        {
            return getPlayer();
        }
    }

    private Player getPlayer()
    {
        if (_player == null)
        {
            _player = LoadPlayer();
        }

        return _player;
    }

    /// <summary>
    /// Starts from a fresh default Player, replaces it with the stored one when the stored string
    /// parses, and then saves, so a missing or unreadable entry is overwritten with defaults.
    /// </summary>
    private Player LoadPlayer()
    {
        if (_player == null)
        {
            _player = CreateNewPlayerData();
        }

        //本地存储的
        string rawData = PlayerPrefs.GetString(PlayerDataKey);
        Player decodedData = null;
        if (!string.IsNullOrWhiteSpace(rawData))
        {
            try
            {
                decodedData = JsonMapper.ToObject<Player>(rawData);
            }
            catch (Exception e)
            {
                // A parse failure only logs; decodedData stays null and the default player is
                // kept.
                Debug.LogWarningFormat("Load player data error {0}", e.Message);
            }
        }
        Debug.LogFormat("[Player] Load \nrawData: {0} \ndecodeData: {1}", rawData, decodedData);
        if (decodedData != null)
        {
            _player = decodedData;
            
        }
        //保存至本地
        SavePlayer(_player);

        return _player;
    }

    public void SavePlayer()
    {
        // Reading player here loads the record first if nothing is cached yet.
        SavePlayer(player);
    }

    private Player CreateNewPlayerData()
    {
        Player player = new Player();
        Debug.LogFormat("[Player] CreateNewPlayerData {0}", player);
        return player;
    }

    public void SavePlayer(Player mPlayer)
    {
        // Serializes the cached _player field and overwrites the previous entry under the same
        // key.
        string encodedData = JsonMapper.ToJson((_player));
        Debug.LogFormat("[Player] Save encodedData: {0}", encodedData);
        PlayerPrefs.SetString(PlayerDataKey, encodedData);
    }

    public void UpdateFromMsg(PsUserInfo sourcePlayer)
    {
        var local = player;

        local.id = sourcePlayer.id;
        local.coin = sourcePlayer.coin;
        local.energy = sourcePlayer.energy;
        local.imageUrl = sourcePlayer.imageUrl;
        // Only id, coin, energy and imageUrl are copied; nickname and the other fields keep their
        // local values.
        contextDispatcher.Dispatch(FarmEventType.PlayerInfoUpdated, this.player);
    }

    public void UpdateProperties(ScUserNotifyPropertyUpdated resp)
    {
        int count = 0;
        // A later entry with the same id overwrites an earlier one, and PlayerInfoUpdated is
        // dispatched even when no entry matched.
        foreach (var vo in resp.properties)
        {
            // Other ids are ignored.
            if (vo.propDefId == PropId.Coin)
            {
                this.player.coin = vo.value;
                count++;
            }
            else if (vo.propDefId == PropId.Energy)
            {
                this.player.energy = vo.value;
                count++;
            }
        }

        contextDispatcher.Dispatch(FarmEventType.PlayerInfoUpdated, this.player);
    }

    // 加速 
    public void UpdateSpeedUpTimes(int remainingSingleTimes, int remainingAllTimes)
    {
        player.singleEnergyRemain = remainingSingleTimes;
        player.globalEnergyRemain = remainingAllTimes;

        contextDispatcher.Dispatch(FarmEventType.PlayerInfoUpdated, this.player);
    }
}
