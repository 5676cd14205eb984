// Part of the StrangeIoC replacement: views, mediators and the mediation binder.
using System;
using System.Collections.Generic;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.injector.impl;
using strange.extensions.mediation.api;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace strange.extensions.mediation
{
    public class MediationException : Exception
    {
        public MediationException(string message) : base(message) { }
    }
}

namespace strange.extensions.mediation.api
{
    public interface IMediationBinder
    {
        IMediationBinding Bind<V>();
    }

    public interface IMediationBinding
    {
        /// <summary>Each view of the bound class gets an M component, injected with the view.</summary>
        IMediationBinding To<M>() where M : Mediator;
    }
}

namespace strange.extensions.mediation.impl
{
    /// <summary>
    /// A component that, when it wakes (or starts, if a subclass hides Awake), registers with the
    /// context of the nearest ContextView above it, else with the first context. The context
    /// injects it and gives it its mediators.
    /// </summary>
    public class View : MonoBehaviour
    {
        private bool _registered;

        protected virtual void Awake()
        {
            RegisterWithContext();
        }

        protected virtual void Start()
        {
            RegisterWithContext();
        }

        private void RegisterWithContext()
        {
            if (_registered)
            {
                return;
            }
            _registered = true;
            ContextView contextView = GetComponentInParent<ContextView>();
            MVCSContext.AddView(contextView != null && contextView.context != null ? contextView.context : MVCSContext.firstContext, this);
        }
    }

    public class Mediator : MonoBehaviour
    {
        /// <summary>Called once the mediator is injected.</summary>
        public virtual void OnRegister()
        {
        }
    }

    public class EventMediator : Mediator
    {
        [Inject(ContextKeys.CONTEXT_DISPATCHER)]
        public IEventDispatcher dispatcher { get; set; }
    }

    public class MediationBinding : IMediationBinding
    {
        internal readonly List<Type> mediators = new List<Type>();

        public IMediationBinding To<M>() where M : Mediator
        {
            mediators.Add(typeof(M));
            return this;
        }
    }

    public class MediationBinder : IMediationBinder
    {
        private readonly InjectionBinder _injectionBinder;
        private readonly Dictionary<Type, MediationBinding> _bindings = new Dictionary<Type, MediationBinding>();

        public MediationBinder(InjectionBinder injectionBinder)
        {
            _injectionBinder = injectionBinder;
        }

        public IMediationBinding Bind<V>()
        {
            if (!typeof(View).IsAssignableFrom(typeof(V)))
            {
                throw new strange.extensions.mediation.MediationException(typeof(V).FullName + " is not a View, so it can not be mediated.");
            }
            MediationBinding binding;
            if (!_bindings.TryGetValue(typeof(V), out binding))
            {
                binding = new MediationBinding();
                _bindings[typeof(V)] = binding;
            }
            return binding;
        }

        /// <summary>Injects the view, then adds, injects and registers each mediator bound to its class.</summary>
        internal void Mediate(View view)
        {
            _injectionBinder.Inject(view);
            MediationBinding binding;
            if (!_bindings.TryGetValue(view.GetType(), out binding))
            {
                return;
            }
            foreach (Type type in binding.mediators)
            {
                var mediator = (Mediator)view.gameObject.AddComponent(type);
                _injectionBinder.Inject(mediator, view);
                mediator.OnRegister();
            }
        }
    }
}
