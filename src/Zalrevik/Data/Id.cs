using System;

namespace Zalrevik.Data
{
    /// <summary>
    /// Marks the member that holds an entity's key in a KeyValueRepository.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
    public class Id : Attribute
    {
    }
}
