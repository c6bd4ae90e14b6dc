/*
 * Builds a token whose operator comes from looking up its trimmed, lowercased text in
 * Syntax.LogicalOperators; the base Token keeps the original untrimmed text.
 */
using System;
using Lorletor.Extensions;

namespace VelriRen.Apis.FindConditions
{
	public class LogicalOperatorToken : Token
	{
		private readonly LogicalOperator @operator;

		public LogicalOperatorToken(string text) : base(text, TokenCategory.LogicalOperator)
		{
			text = text.TrimToNull();
			if (text == null) throw new ArgumentException("Cannot create a logical operator token from an insignificant string (null, empty, or whitespace).");

			text = text.ToLowerInvariant();
			// Blank text is rejected just before this, so only non-empty unknown keywords reach
			// this ArgumentException.
			if (!Syntax.LogicalOperators.ContainsKey(text))
				throw new ArgumentException("\"{0}\" is not a recognized logical operator.".FormatWith(text));
			@operator = Syntax.LogicalOperators[text];
		}

		public LogicalOperator Operator { get { return @operator; } }
	}
}
