/*
 * Declares internal attributes that record nullability data as bytes: NullableAttribute keeps a
 * flag array for a class, property, field, parameter or similar target, NullableContextAttribute
 * keeps one flag for a type or method scope, and EmbeddedAttribute is an empty marker.
 */
namespace Microsoft.CodeAnalysis
{
    /// <summary>
    /// Marker attribute; it has no members.
    /// </summary>
    internal sealed class EmbeddedAttribute : global::System.Attribute
    {
    }
}
namespace System.Runtime.CompilerServices
{
    [global::System.AttributeUsage(global::System.AttributeTargets.Class | global::System.AttributeTargets.Property | global::System.AttributeTargets.Field | global::System.AttributeTargets.Event | global::System.AttributeTargets.Parameter | global::System.AttributeTargets.ReturnValue | global::System.AttributeTargets.GenericParameter, AllowMultiple = false, Inherited = false)]
    internal sealed partial class NullableAttribute : global::System.Attribute
    {
        /// <summary>
        /// The field is readonly, so the array reference stays fixed after construction, though
        /// callers can still change its elements.
        /// </summary>
        public readonly byte[] NullableFlags;
        /// <summary>
        /// A single flag is stored as a one-element array, so both constructors give the same
        /// shape.
        /// </summary>
        public NullableAttribute(byte flag) => NullableFlags = new byte[] { flag };
        /// <summary>
        /// The caller's array is stored as is, not copied, so a null argument leaves NullableFlags
        /// null.
        /// </summary>
        public NullableAttribute(byte[] flags) => NullableFlags = flags;
    }
    [global::System.AttributeUsage(global::System.AttributeTargets.Class | global::System.AttributeTargets.Struct | global::System.AttributeTargets.Method | global::System.AttributeTargets.Interface | global::System.AttributeTargets.Delegate, AllowMultiple = false, Inherited = false)]
    internal sealed partial class NullableContextAttribute : global::System.Attribute
    {
        /// <summary>
        /// A single byte for the whole marked scope, unlike the array that NullableAttribute keeps.
        /// </summary>
        public readonly byte Flag;
        public NullableContextAttribute(byte flag) => Flag = flag;
    }
}
