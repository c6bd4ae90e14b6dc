#pragma warning disable

namespace Microsoft.CodeAnalysis
{
    using System;

    /// <summary>
    /// Indicates that the attributed type is embedded from another assembly.
    /// </summary>
    internal sealed class EmbeddedAttribute : Attribute { }
}
