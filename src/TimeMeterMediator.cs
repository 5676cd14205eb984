/*
 * Feeds the per-second tick from TimeMeterView into TimeMeter: each OnOneSecondRunFinishEvent from
 * the view becomes a TimeMeter.Dispatch of OnOneSecondRunComplete, which also applies any queued
 * listener changes.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.dispatcher.eventdispatcher.api;

public class TimeMeterMediator : EventMediator
{
    #region 注入接口/外部参数

    /// <summary>
    /// UI逻辑类
    /// </summary>
    [Inject]
    public TimeMeterView view { get; set; }

    [Inject]
    public TimeMeter timeMeter { get; set; }

    #endregion

    public override void OnRegister()
    {
        view.eventDispatcher.AddListener(TimeMeterView.OnOneSecondRunFinishEvent, OneSecondRunFinishRequest);
    }


    private void OneSecondRunFinishRequest()
    {
        timeMeter.Dispatch(TimeMeter.OnOneSecondRunComplete);
    }

    /// <summary>
    /// data.data must be an EmptyCallback; anything else throws InvalidCastException.
    /// </summary>
    private void AddSecondFinishCallBack(IEvent data)
    {
        timeMeter.AddListener(TimeMeter.OnOneSecondRunComplete,(EmptyCallback)data.data);
    }

    private void RemoveSecondFinishCallBack(IEvent data)
    {
        timeMeter.RemoveListener(TimeMeter.OnOneSecondRunComplete, (EmptyCallback)data.data);
    }
}
