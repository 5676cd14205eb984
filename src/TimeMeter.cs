/*
 * Wraps a private StrangeIoC EventDispatcher so that listener changes are queued and applied only
 * when Dispatch runs. AddListener and RemoveListener enqueue requests. Each Dispatch first drains
 * the add queue, then the remove queue, then fires the event, so a change made during a dispatch
 * takes effect on the next one. TimeMeterMediator calls Dispatch with OnOneSecondRunComplete once
 * per second.
 */
using System.Collections.Generic;
using strange.extensions.dispatcher.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.dispatcher.eventdispatcher.impl;

public class TimeMeter
{    
    public const string TimeMeterSetup = "TimeMeterSetup";
    public const string AddSecondFinishCallBack = "Time_Meter_AddSecondFinishCallBack";
    public const string RemoveSecondFinishCallBack = "Time_Meter_RemoveSecondFinishCallBack";
    public const string OnOneSecondRunComplete = "OnOneSecondRunComplete";

    /// <summary>
    /// Reached only through Dispatch, so listener changes always pass through the two queues first.
    /// </summary>
    private readonly IEventDispatcher _eventDispatcher = new EventDispatcher();

    private class ModifyListenerRequest
    {
        public object eventType { get; set; }
        public object callback { get; set; }
    }

    private readonly Queue<ModifyListenerRequest> _addRequests = new Queue<ModifyListenerRequest>(); // The list of requests to add listeners before the dispatch
    private readonly Queue<ModifyListenerRequest> _removeRequests = new Queue<ModifyListenerRequest>();

    public void AddOneSecondListener(EmptyCallback callback)
    {
        AddListener(OnOneSecondRunComplete, callback);
    }

    public void AddListener(object eventType, EmptyCallback callback)
    {
        _addRequests.Enqueue(new ModifyListenerRequest()
        {
            eventType = eventType,
            callback = callback
        });
    }

    public void RemoveListener(object eventType, EmptyCallback callback)
    {
        _removeRequests.Enqueue(new ModifyListenerRequest()
        {
            eventType = eventType,
            callback = callback
        });
    }

    public void Dispatch(object eventType)
    {
        // Adds are drained before removes, so a callback queued for both before one Dispatch is
        // added and then removed within that call.
        while (_addRequests.Count > 0)
        {
            var request = _addRequests.Dequeue();
            if (request.callback is EmptyCallback)
            {
                _eventDispatcher.AddListener(request.eventType, (EmptyCallback)request.callback);
            }
            else if (request.callback is EventCallback)
            {
                _eventDispatcher.AddListener(request.eventType, (EventCallback)request.callback);
            }
        }

        while (_removeRequests.Count > 0)
        {
            var request = _removeRequests.Dequeue();
            if (request.callback is EmptyCallback)
            {
                _eventDispatcher.RemoveListener(request.eventType, (EmptyCallback)request.callback);
            }
            else if (request.callback is EventCallback)
            {
                _eventDispatcher.RemoveListener(request.eventType, (EventCallback)request.callback);
            }
        }

        // Both queues drain on every Dispatch whatever eventType is, so any dispatch applies all
        // pending changes for all event types.
        _eventDispatcher.Dispatch(eventType);
    }
}
