using System;

namespace Quaberia.VelriRen.Objects.Rest.Attributes
{
    /// <summary>
    /// Allows for marking a property of an object with a <see cref="System.Attribute"/> that the system can use to exclude properties at runtime.
    /// (Primarly used to prevent certain attributes from Serialization)
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ReadOnlyAttribute:Attribute
    {
    }
}
