#nullable enable

#if !NET6_0_OR_GREATER

namespace System.Runtime.CompilerServices
{
    /// <summary>
    /// Context flag is from compiler.
    /// This attribute accepts a single byte argument that represents the default nullability for all elements in the attributed scope.
    /// Flag value is retrieved from symbol.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Method | AttributeTargets.Interface | AttributeTargets.Delegate, AllowMultiple = false, Inherited = false)]
    internal sealed class NullableContextAttribute : Attribute
    {
        public readonly byte Flag;

        public NullableContextAttribute(byte c) => Flag = c;
    }
}

#endif

#if NETFRAMEWORK || NETSTANDARD2_0

namespace System.Runtime.CompilerServices
{
    /// <summary>
    /// This attribute can be applied to fields, parameters, or return values.
    /// Annotation can represent either exact nullability or indicate a type paramater.
    ///
    /// [Nullable(0/1/2)] controls the nullability of the the annotated member.
    /// [Nullable((byte[]) {1,2})] controls the nullability of generic type parameters and arrays.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Event | AttributeTargets.Parameter | AttributeTargets.ReturnValue | AttributeTargets.GenericParameter, AllowMultiple = false, Inherited = false)]
    internal sealed class NullableAttribute : Attribute
    {
        public readonly byte[] NullableFlags;

        public NullableAttribute(byte c) => NullableFlags = new byte[] { c };
        public NullableAttribute(byte[] c) => NullableFlags = c;

    }
}

#endif

namespace Microsoft.CodeAnalysis
{
    /// <summary>
    /// Indicates that the compiler generated the class.
    /// </summary>
    internal sealed class EmbeddedAttribute : System.Attribute
    {
    }
}
