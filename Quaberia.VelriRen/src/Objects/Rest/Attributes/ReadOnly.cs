namespace Quaberia.VelriRen.Objects.Rest.Attributes {
    using System;

    /// <summary>
    /// Indicates that a property should be read-only
    /// </summary>
    /// <remarks>
    /// Properties with this attribute will be excluded from Inserts
    /// and Updates.
    /// </remarks>
    [AttributeUsage(AttributeTargets.Property)]
    public class ReadOnly : Attribute {
    }
}
