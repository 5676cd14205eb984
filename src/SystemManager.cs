/*
 * Sends periodic system messages while the account is authenticated. Each onTick checks two
 * independent timers against Time.time: a keep-alive that is first due at 10 seconds and then
 * repeats every 60, and a game-options request that is due on the first authenticated tick and
 * then repeats every 60 seconds.
 */
using TinyFarm.System;
using UnityEngine;

public class SystemManager
{
    private float _keepAlivePeriod = 60f;
    private float _keepAliveReadyTime = 10f;
    private float _gpvGameOptionsReadyTime = 0f;
    private float _gpvGameOptionsPeriod = 60f;

    [Inject]
    public AccountManager accountManager { get; set; }

    [Inject]
    public SystemMessageSender messageSender { get; set; }

    [Inject]
    public AppProperties appProperties { get; set; }

    /// <summary>
    /// Before authentication the timers are not advanced. If authentication happens at, say, 25
    /// seconds, the first tick after it sends both messages at once.
    /// </summary>
    public void onTick()
    {
        if (!accountManager.isAccountAuth)
        {
            return;
        }

        CheckKeepAlive();
        CheckGpvGameOptions();
    }

    private void CheckGpvGameOptions()
    {
        if (Time.time >= _gpvGameOptionsReadyTime)
        {
            // The next due time is measured from this tick, not from the previous due time. A tick
            // at 61.4 sets the next one to 121.4, so late ticks push the schedule later.
            _gpvGameOptionsReadyTime = Time.time + _gpvGameOptionsPeriod;
            RequestGpvOptions();
        }
    }

    private void RequestGpvOptions()
    {
        CsSystemGetGpvGameOptions dto = new CsSystemGetGpvGameOptions();
        dto.gameId = appProperties.gpvOptionGameId;
        dto.runtimePlatform = appProperties.runtimePlatform;
        dto.versionName = appProperties.versionName;
        messageSender.SendMessage(dto);
    }

    public void CheckKeepAlive()
    {
        if (Time.time >= _keepAliveReadyTime)
        {
            _keepAliveReadyTime = Time.time + _keepAlivePeriod;
            // The first argument is the current time in milliseconds as a string.
            messageSender.CsSystemKeepAlive(Zalrevik.DateUtils.CurrentTimeMillis().ToString(), "100");
        }
    }
}
