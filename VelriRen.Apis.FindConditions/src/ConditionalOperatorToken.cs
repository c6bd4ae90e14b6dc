/*
 * Builds a token whose operator comes from looking up its trimmed, lowercased text in
 * Syntax.ConditionalOperators; the token keeps the original untrimmed text, while the lookup uses
 * the normalized form.
 */
using System;
using Lorletor.Extensions;

namespace VelriRen.Apis.FindConditions
{
	public class ConditionalOperatorToken : Token
	{
		private readonly ConditionalOperator @operator;

		public ConditionalOperatorToken(string text) : base(text, TokenCategory.ConditionalOperator)
		{
			text = text.TrimToNull();
			if (text == null) throw new ArgumentException(
				"Cannot create a conditional operator token from an insignificant string (null, empty, or whitespace)."
			);

			text = text.ToLowerInvariant();
			// Text missing from the map raises ArgumentException rather than the dictionary's
			// KeyNotFoundException.
			if (!Syntax.ConditionalOperators.ContainsKey(text))
				throw new ArgumentException(
					"\"{0}\" is not a recognized conditional operator.".FormatWith(text)
				);
			@operator = Syntax.ConditionalOperators[text];
		}

		public ConditionalOperator Operator { get { return @operator; } }
	}
}
