// Part of the StrangeIoC replacement: the injection binder ([Inject] properties, [PostConstruct] methods).
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using strange.extensions.injector.api;

namespace strange.extensions.injector
{
    public class InjectionException : Exception
    {
        public InjectionException(string message) : base(message) { }
    }
}

namespace strange.extensions.injector.api
{
    public interface IInjectionBinder
    {
        IInjectionBinding Bind<T>();
        T GetInstance<T>();
        T GetInstance<T>(object name);
    }

    public interface IInjectionBinding
    {
        /// <summary>Requests of the bound type get a U (a new one each time, unless ToSingleton).</summary>
        IInjectionBinding To<U>();
        /// <summary>One instance, made and injected on the first request.</summary>
        IInjectionBinding ToSingleton();
        /// <summary>Requests get this object; it is injected once, on the first request.</summary>
        IInjectionBinding ToValue(object value);
        IInjectionBinding ToName(object name);
    }
}

namespace strange.extensions.injector.impl
{
    using strange.extensions.injector;

    public class InjectionBinding : IInjectionBinding
    {
        private readonly InjectionBinder _binder;
        internal readonly Type type;
        internal object name;
        internal Type concreteType;
        internal bool singleton;
        internal bool hasValue;
        internal object value;

        internal InjectionBinding(InjectionBinder binder, Type type)
        {
            _binder = binder;
            this.type = type;
            concreteType = type;
        }

        public IInjectionBinding To<U>()
        {
            concreteType = typeof(U);
            return this;
        }

        public IInjectionBinding ToSingleton()
        {
            singleton = true;
            return this;
        }

        public IInjectionBinding ToValue(object value)
        {
            hasValue = true;
            this.value = value;
            return this;
        }

        public IInjectionBinding ToName(object name)
        {
            _binder.Rename(this, name);
            return this;
        }
    }

    public class InjectionBinder : IInjectionBinder
    {
        private readonly Dictionary<(Type, object), InjectionBinding> _bindings = new Dictionary<(Type, object), InjectionBinding>();
        /// <summary>Values and singletons already injected, so each is injected only once.</summary>
        private readonly HashSet<object> _injected = new HashSet<object>(ReferenceEqualityComparer.Instance);

        /// <summary>Binding a type again replaces its earlier binding.</summary>
        public IInjectionBinding Bind<T>()
        {
            var binding = new InjectionBinding(this, typeof(T));
            _bindings[(binding.type, null)] = binding;
            return binding;
        }

        internal void Rename(InjectionBinding binding, object name)
        {
            InjectionBinding current;
            if (_bindings.TryGetValue((binding.type, binding.name), out current) && current == binding)
            {
                _bindings.Remove((binding.type, binding.name));
            }
            binding.name = name;
            _bindings[(binding.type, name)] = binding;
        }

        public T GetInstance<T>()
        {
            return (T)GetInstance(typeof(T), null);
        }

        public T GetInstance<T>(object name)
        {
            return (T)GetInstance(typeof(T), name);
        }

        public object GetInstance(Type type, object name)
        {
            InjectionBinding binding;
            if (!_bindings.TryGetValue((type, name), out binding))
            {
                throw new InjectionException("No binding for " + type.FullName
                    + (name == null ? "" : " named " + name) + ".");
            }
            if (binding.hasValue)
            {
                object value = binding.value;
                // Engine objects (the context view, behaviours) are handed over as they are.
                if (value != null && !(value is UnityEngine.Object) && _injected.Add(value))
                {
                    Inject(value);
                }
                return value;
            }
            if (binding.singleton)
            {
                if (binding.value == null)
                {
                    // Stored before injecting, so a dependency that asks for it back gets this one.
                    binding.value = Create(binding);
                    _injected.Add(binding.value);
                    Inject(binding.value);
                }
                return binding.value;
            }
            object instance = Create(binding);
            Inject(instance);
            return instance;
        }

        private static object Create(InjectionBinding binding)
        {
            Type type = binding.concreteType;
            if (type.IsAbstract || type.IsInterface)
            {
                throw new InjectionException("Binding for " + binding.type.FullName + " has no concrete class to make ("
                    + type.FullName + " is abstract); use To<U>() or ToValue(v).");
            }
            try
            {
                return Activator.CreateInstance(type);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        /// <summary>
        /// Sets the [Inject] properties of the target (base classes too), then runs its
        /// [PostConstruct] methods. With a view (mediators), an unnamed [Inject] property of a
        /// View class the view is an instance of gets that view.
        /// </summary>
        internal void Inject(object target, object view = null)
        {
            var postConstructs = new List<MethodInfo>();
            var seen = new HashSet<MethodInfo>();
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = target.GetType(); t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (PropertyInfo property in t.GetProperties(flags))
                {
                    var inject = property.GetCustomAttribute<InjectAttribute>();
                    if (inject == null)
                    {
                        continue;
                    }
                    if (!property.CanWrite)
                    {
                        throw new InjectionException("[Inject] property " + t.FullName + "." + property.Name + " has no setter.");
                    }
                    Type wanted = property.PropertyType;
                    object value;
                    if (view != null && inject.name == null && wanted.IsClass && wanted.IsInstanceOfType(view)
                        && typeof(strange.extensions.mediation.impl.View).IsAssignableFrom(wanted))
                    {
                        value = view;
                    }
                    else
                    {
                        try
                        {
                            value = GetInstance(wanted, inject.name);
                        }
                        catch (InjectionException e)
                        {
                            throw new InjectionException(e.Message + " Needed by " + t.FullName + "." + property.Name + ".");
                        }
                    }
                    property.SetValue(target, value);
                }
                foreach (MethodInfo method in t.GetMethods(flags))
                {
                    if (method.IsDefined(typeof(PostConstructAttribute), false) && seen.Add(method.GetBaseDefinition()))
                    {
                        postConstructs.Add(method);
                    }
                }
            }
            // Base class methods first.
            for (int i = postConstructs.Count - 1; i >= 0; i--)
            {
                try
                {
                    postConstructs[i].Invoke(target, null);
                }
                catch (TargetInvocationException e)
                {
                    ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                }
            }
        }
    }
}
