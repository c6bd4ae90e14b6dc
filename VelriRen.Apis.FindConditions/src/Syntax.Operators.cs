using Lorletor.Extensions;

namespace VelriRen.Apis.FindConditions
{
	#region Syntax

	/// <summary>
	/// Enumeration representing available condition operators.
	/// </summary>
	public enum ConditionalOperator
	{
		EqualTo,
		NotEqualTo,
		LessThan,
		LessThanOrEqualTo,
		GreaterThan,
		GreaterThanOrEqualTo,
		Contains,
		Like,
		NotContains,
		NotLike,
	}

	/// <summary>
	/// Enumeration representing available logical operators.
	/// </summary>
	public enum LogicalOperator
	{
		/// <summary>
		/// Explicit flag-style values; the values themselves are what get stored.
		/// </summary>
		And = 0x001,
		Or = 0x002,
	}
	#endregion Enums
}
