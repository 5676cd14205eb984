// Part of the StrangeIoC replacement: contexts, the context view and the context keys and events.
using System;
using System.Collections.Generic;
using strange.extensions.command.api;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.dispatcher.eventdispatcher.impl;
using strange.extensions.injector.api;
using strange.extensions.injector.impl;
using strange.extensions.mediation.api;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace strange.extensions.context.api
{
    /// <summary>Names of the bindings every context makes.</summary>
    public enum ContextKeys
    {
        /// <summary>The context's IEventDispatcher, which also runs the bound commands.</summary>
        CONTEXT_DISPATCHER,
        /// <summary>The GameObject of the context's ContextView.</summary>
        CONTEXT_VIEW,
    }

    public enum ContextEvent
    {
        /// <summary>Dispatched by Launch, once the bindings are made.</summary>
        START,
    }

    [Flags]
    public enum ContextStartupFlags
    {
        AUTOMATIC = 0,
        /// <summary>The constructor only prepares the context; Launch makes the bindings and starts it.</summary>
        MANUAL_LAUNCH = 1,
    }
}

namespace strange.extensions.context.impl
{
    /// <summary>The component at the root of a context's objects; views below it join its context.</summary>
    public class ContextView : MonoBehaviour
    {
        public MVCSContext context { get; set; }
    }

    /// <summary>
    /// Holds the binders and the context dispatcher. Startup: core bindings, mapBindings,
    /// postBindings (which mediates the views that registered early), then ContextEvent.START.
    /// </summary>
    public class MVCSContext
    {
        private static MVCSContext _firstContext;
        /// <summary>Views waiting for a first context to exist.</summary>
        private static readonly List<View> _viewsWithoutContext = new List<View>();

        private readonly InjectionBinder _injectionBinder = new InjectionBinder();
        private readonly CommandBinder _commandBinder;
        private readonly MediationBinder _mediationBinder;
        private readonly EventDispatcher _dispatcher = new EventDispatcher();
        private readonly List<View> _pendingViews = new List<View>();
        private bool _started;
        private bool _viewsReady;

        public MVCSContext(MonoBehaviour view) : this(view, ContextStartupFlags.AUTOMATIC)
        {
        }

        public MVCSContext(MonoBehaviour view, ContextStartupFlags flags)
        {
            contextView = view.gameObject;
            ContextView asContextView = view as ContextView;
            if (asContextView != null)
            {
                asContextView.context = this;
            }
            if (firstContext == null)
            {
                _firstContext = this;
            }
            _commandBinder = new CommandBinder(_injectionBinder);
            _mediationBinder = new MediationBinder(_injectionBinder);
            _dispatcher.commandBinder = _commandBinder;
            addCoreBindings();
            if ((flags & ContextStartupFlags.MANUAL_LAUNCH) == 0)
            {
                Launch();
            }
        }

        /// <summary>The first context made whose context view still exists; views with no ContextView above them join it.</summary>
        public static MVCSContext firstContext
        {
            get { return _firstContext != null && _firstContext.contextView != null ? _firstContext : null; }
        }

        public GameObject contextView { get; private set; }
        public IInjectionBinder injectionBinder { get { return _injectionBinder; } }
        public ICommandBinder commandBinder { get { return _commandBinder; } }
        public IMediationBinder mediationBinder { get { return _mediationBinder; } }
        public IEventDispatcher dispatcher { get { return _dispatcher; } }

        /// <summary>Makes the bindings the first time (views that register after that are mediated at once), then dispatches ContextEvent.START.</summary>
        public void Launch()
        {
            if (!_started)
            {
                _started = true;
                mapBindings();
                postBindings();
                _viewsReady = true;
            }
            _dispatcher.Dispatch(ContextEvent.START);
        }

        private void addCoreBindings()
        {
            _injectionBinder.Bind<IEventDispatcher>().ToValue(_dispatcher).ToName(ContextKeys.CONTEXT_DISPATCHER);
            _injectionBinder.Bind<GameObject>().ToValue(contextView).ToName(ContextKeys.CONTEXT_VIEW);
            // An unnamed IEventDispatcher is a new local one, e.g. between a view and its mediator.
            _injectionBinder.Bind<IEventDispatcher>().To<EventDispatcher>();
        }

        protected virtual void mapBindings()
        {
        }

        protected virtual void postBindings()
        {
            mediatePendingViews();
        }

        private void mediatePendingViews()
        {
            _viewsReady = true;
            var views = new List<View>(_pendingViews);
            _pendingViews.Clear();
            if (firstContext == this)
            {
                views.AddRange(_viewsWithoutContext);
                _viewsWithoutContext.Clear();
            }
            foreach (View view in views)
            {
                if (view != null)
                {
                    _mediationBinder.Mediate(view);
                }
            }
        }

        /// <summary>Mediates the view now, or once the context is ready (a null context: once a first context is).</summary>
        internal static void AddView(MVCSContext context, View view)
        {
            if (context == null)
            {
                _viewsWithoutContext.Add(view);
                return;
            }
            if (!context._viewsReady)
            {
                context._pendingViews.Add(view);
            }
            else
            {
                context._mediationBinder.Mediate(view);
            }
        }
    }
}
