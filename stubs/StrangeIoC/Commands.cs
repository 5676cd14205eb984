// Part of the StrangeIoC replacement: commands and the command binder.
using System;
using System.Collections.Generic;
using strange.extensions.command.api;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.injector.impl;

namespace strange.extensions.command.api
{
    public interface ICommandBinder
    {
        /// <summary>Binding an event again adds to its commands.</summary>
        ICommandBinding Bind(object eventType);
    }

    public interface ICommandBinding
    {
        ICommandBinding To<C>() where C : strange.extensions.command.impl.Command, new();
        /// <summary>The binding is removed when its event first fires.</summary>
        ICommandBinding Once();
    }
}

namespace strange.extensions.command.impl
{
    public class Command
    {
        public virtual void Execute()
        {
        }

        /// <summary>
        /// Nothing to do here: no command is pooled or released, and one stays alive as long as
        /// something (a listener, a callback) refers to it.
        /// </summary>
        public void Retain()
        {
        }
    }

    /// <summary>A command run by an event: evt is that event, dispatcher the context dispatcher.</summary>
    public class EventCommand : Command
    {
        [Inject(ContextKeys.CONTEXT_DISPATCHER)]
        public IEventDispatcher dispatcher { get; set; }

        public IEvent evt { get; set; }
    }

    public class CommandBinding : ICommandBinding
    {
        internal readonly List<Type> commands = new List<Type>();
        internal bool once;

        public ICommandBinding To<C>() where C : Command, new()
        {
            commands.Add(typeof(C));
            return this;
        }

        public ICommandBinding Once()
        {
            once = true;
            return this;
        }
    }

    public class CommandBinder : ICommandBinder
    {
        private readonly InjectionBinder _injectionBinder;
        private readonly Dictionary<object, CommandBinding> _bindings = new Dictionary<object, CommandBinding>();

        public CommandBinder(InjectionBinder injectionBinder)
        {
            _injectionBinder = injectionBinder;
        }

        public ICommandBinding Bind(object eventType)
        {
            CommandBinding binding;
            if (!_bindings.TryGetValue(eventType, out binding))
            {
                binding = new CommandBinding();
                _bindings[eventType] = binding;
            }
            return binding;
        }

        /// <summary>Makes, injects and executes each command bound to the event type.</summary>
        internal void ReactTo(object eventType, IEvent evt)
        {
            CommandBinding binding;
            if (!_bindings.TryGetValue(eventType, out binding))
            {
                return;
            }
            if (binding.once)
            {
                _bindings.Remove(eventType);
            }
            foreach (Type type in binding.commands.ToArray())
            {
                var command = (Command)Activator.CreateInstance(type);
                EventCommand eventCommand = command as EventCommand;
                if (eventCommand != null)
                {
                    eventCommand.evt = evt;
                }
                _injectionBinder.Inject(command);
                command.Execute();
            }
        }
    }
}
