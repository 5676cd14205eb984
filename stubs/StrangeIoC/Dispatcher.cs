// Part of the StrangeIoC replacement: events and the event dispatcher.
using System;
using System.Collections.Generic;
using strange.extensions.command.impl;
using strange.extensions.dispatcher.eventdispatcher.api;

namespace strange.extensions.dispatcher.api
{
    public interface IDispatcher
    {
        void Dispatch(object eventType);
        void Dispatch(object eventType, object data);
    }
}

namespace strange.extensions.dispatcher.eventdispatcher.api
{
    public delegate void EventCallback(IEvent evt);
    public delegate void EmptyCallback();

    public interface IEvent
    {
        object type { get; set; }
        object data { get; set; }
    }

    public interface IEventDispatcher : strange.extensions.dispatcher.api.IDispatcher
    {
        void AddListener(object eventType, EventCallback callback);
        void AddListener(object eventType, EmptyCallback callback);
        void RemoveListener(object eventType, EventCallback callback);
        void RemoveListener(object eventType, EmptyCallback callback);
    }
}

namespace strange.extensions.dispatcher.eventdispatcher.impl
{
    public class TmEvent : IEvent
    {
        public TmEvent(object type, object data)
        {
            this.type = type;
            this.data = data;
        }

        public object type { get; set; }
        public object data { get; set; }
    }

    /// <summary>
    /// Calls the listeners of an event type in the order they were added. Data that is itself an
    /// IEvent is handed to the listeners as that event. A context's dispatcher also runs the
    /// commands bound to the event, before its listeners.
    /// </summary>
    public class EventDispatcher : IEventDispatcher
    {
        private readonly Dictionary<object, List<Delegate>> _listeners = new Dictionary<object, List<Delegate>>();

        /// <summary>Set on a context's dispatcher only.</summary>
        internal CommandBinder commandBinder;

        public void AddListener(object eventType, EventCallback callback) { Add(eventType, callback); }
        public void AddListener(object eventType, EmptyCallback callback) { Add(eventType, callback); }
        public void RemoveListener(object eventType, EventCallback callback) { Remove(eventType, callback); }
        public void RemoveListener(object eventType, EmptyCallback callback) { Remove(eventType, callback); }

        public void Dispatch(object eventType)
        {
            Dispatch(eventType, null);
        }

        public void Dispatch(object eventType, object data)
        {
            IEvent evt = data as IEvent ?? new TmEvent(eventType, data);
            if (commandBinder != null)
            {
                commandBinder.ReactTo(eventType, evt);
            }
            List<Delegate> live;
            if (!_listeners.TryGetValue(eventType, out live))
            {
                return;
            }
            // Listeners added during this dispatch wait for the next one; removed ones are skipped.
            foreach (Delegate callback in live.ToArray())
            {
                if (!live.Contains(callback))
                {
                    continue;
                }
                EventCallback eventCallback = callback as EventCallback;
                if (eventCallback != null)
                {
                    eventCallback(evt);
                }
                else
                {
                    ((EmptyCallback)callback)();
                }
            }
        }

        private void Add(object eventType, Delegate callback)
        {
            List<Delegate> list;
            if (!_listeners.TryGetValue(eventType, out list))
            {
                list = new List<Delegate>();
                _listeners[eventType] = list;
            }
            if (callback != null && !list.Contains(callback))
            {
                list.Add(callback);
            }
        }

        private void Remove(object eventType, Delegate callback)
        {
            List<Delegate> list;
            if (_listeners.TryGetValue(eventType, out list))
            {
                list.Remove(callback);
            }
        }
    }
}
