namespace Microsoft.CodeAnalysis
{
#pragma warning disable
	/// <summary>
	/// Marks compiler support types as embedded so they stay internal to this assembly and do not
	/// clash with the same types from other assemblies.
	/// </summary>
	[global::System.Runtime.CompilerServices.CompilerGenerated]
	[global::System.Diagnostics.DebuggerNonUserCode]
	[global::System.AttributeUsage(
		global::System.AttributeTargets.Class
			| global::System.AttributeTargets.Struct
			| global::System.AttributeTargets.Enum
			| global::System.AttributeTargets.Interface
			| global::System.AttributeTargets.Delegate
	)]
	internal sealed class EmbeddedAttribute : global::System.Attribute { }
}

namespace System.Runtime.CompilerServices 
{
	/// <summary>Indicates that the compiler has emitted null reference information for the associated metadata element.</summary>
	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	[global::System.Diagnostics.DebuggerNonUserCode]
	[global::System.Runtime.CompilerServices.CompilerGenerated]
	[global::Microsoft.CodeAnalysis.Embedded]
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Event | AttributeTargets.Parameter | AttributeTargets.ReturnValue | AttributeTargets.GenericParameter, AllowMultiple = false, Inherited = false)]
	internal sealed partial class NullableAttribute : Attribute
	{
		public readonly byte[] NullableFlags;

		/// <summary>Initializes the attribute with a single byte.</summary>
		/// <param name="b">The byte.</param>
		public NullableAttribute(byte b) => NullableFlags = new byte[] { b };

		/// <summary>Initializes the attribute with an array of bytes.</summary>
		/// <param name="b">The bytes.</param>
		public NullableAttribute(byte[] b) => NullableFlags = b;
	}

	/// <summary>Indicates that the compiler has emitted null reference information for the associated metadata element.</summary>
	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	[global::System.Diagnostics.DebuggerNonUserCode]
	[global::System.Runtime.CompilerServices.CompilerGenerated]
	[global::Microsoft.CodeAnalysis.Embedded]
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Method | AttributeTargets.Interface | AttributeTargets.Delegate, AllowMultiple = false, Inherited = false)]
	internal sealed partial class NullableContextAttribute : Attribute
	{
		public readonly byte Flag;

		/// <summary>Initializes the attribute with a flags byte.</summary>
		/// <param name="b">The flags byte.</param>
		public NullableContextAttribute(byte b) => Flag = b;
	}
}
