namespace VelriRen.Apis.FindConditions
{
	/// <summary>
	/// Enumeration for the different gramatic integrations in the FindConditions language.
	/// </summary>
	public enum TokenCategory
	{
		/// <summary>
		/// Category of each token produced by TokenParser.
		/// </summary>
		LogicalOperator,
		ConditionalOperator,
		Name,
		Value,
		OpenParenthesis,
		ClosedParenthesis,
	}
}
