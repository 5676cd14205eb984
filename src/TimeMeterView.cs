/*
 * Adds up frame time and dispatches OnOneSecondRunFinishEvent each time a full second has built
 * up.
 */
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 每秒派发一次计时事件
/// </summary>
public class TimeMeterView : View
{
    public const string OnOneSecondRunFinishEvent = "Time_Meter_OnOneSecondRunFinishEvent";

    private float _time;
    [Inject]
    public IEventDispatcher eventDispatcher { get; set; }

    private void Update()
    {
        _time += Time.deltaTime;
        if (_time >= 1)
        {
            // Subtracting 1 keeps the remainder: frames of 0.4s give 0.4, 0.8, then 1.2, which
            // fires and leaves 0.2. At most one event fires per frame, so a long frame catches up
            // over later frames.
            _time -= 1;
            eventDispatcher.Dispatch(OnOneSecondRunFinishEvent);
        }
    }   
}
