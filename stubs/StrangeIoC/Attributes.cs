// Part of the StrangeIoC replacement: the injection attributes (global namespace, as the game's files use them without a using line).
using System;

/// <summary>
/// Marks a property to be set by the injection binder. With a name, the named binding is used
/// (for example ContextKeys.CONTEXT_DISPATCHER).
/// </summary>
[AttributeUsage(AttributeTargets.Property)]
public class InjectAttribute : Attribute
{
    public InjectAttribute() { }

    public InjectAttribute(object name)
    {
        this.name = name;
    }

    public object name { get; private set; }
}

/// <summary>
/// Marks a method that the injection binder calls once all properties of the object are injected.
/// </summary>
[AttributeUsage(AttributeTargets.Method)]
public class PostConstructAttribute : Attribute
{
}
