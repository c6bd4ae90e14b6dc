/*
 * Builds typed tokens and pairs each one with the rest of the input. The AndRemaining methods take
 * an array holding the token text at index 0 and the unread text at index 1, and an array shorter
 * than two elements throws at the index access. The parenthesis methods ignore index 0 and always
 * use a fixed "(" or ")". All value tokens go through ValueAndRemaining, which differ only in the
 * ValueToken subclass built from the text.
 */
using System;
using Lorletor.Extensions;

namespace VelriRen.Apis.FindConditions
{
	public static class TokenFactory
	{
		public static LogicalOperatorToken LogicalOperator(string op)
		{
			return new LogicalOperatorToken(op);
		}

		public static TokenAndRemaining LogicalOperatorAndRemaining(string[] broken)
		{
			return new TokenAndRemaining(LogicalOperator(broken[0]), broken[1]);
		}

		public static ConditionalOperatorToken ConditionalOperator(string op)
		{
			return new ConditionalOperatorToken(op);
		}

		public static TokenAndRemaining ConditionalOperatorAndRemaining(string[] broken)
		{
			return new TokenAndRemaining(ConditionalOperator(broken[0]), broken[1]);
		}

		public static Token OpenParenthesis()
		{
			return new Token("(", TokenCategory.OpenParenthesis);
		}

		public static TokenAndRemaining OpenParenthesisAndRemaining(string[] broken)
		{
			return new TokenAndRemaining(OpenParenthesis(), broken[1]);
		}

		public static Token ClosedParenthesis()
		{
			return new Token(")", TokenCategory.ClosedParenthesis);
		}

		public static TokenAndRemaining ClosedParenthesisAndRemaining(string[] broken)
		{
			return new TokenAndRemaining(ClosedParenthesis(), broken[1]);
		}

		public static Token Name(string name)
		{
			return new Token(name, TokenCategory.Name);
		}

		public static TokenAndRemaining NameAndRemaining(string[] broken)
		{
			return new TokenAndRemaining(Name(broken[0]), broken[1]);
		}

		public static TokenAndRemaining StringValueAndRemaining(string[] broken)
		{
			return ValueAndRemaining(broken, text => new StringValueToken(text));
		}

		public static TokenAndRemaining NumericValueAndRemaining(string[] broken)
		{
			return ValueAndRemaining(broken, text => new NumericValueToken(text));
		}

		public static TokenAndRemaining DateTimeValueAndRemaining(string[] broken)
		{
			return ValueAndRemaining(broken, text => new DateTimeValueToken(text));
		}

		public static TokenAndRemaining BooleanValueAndRemaining(string[] broken)
		{
			return ValueAndRemaining(broken, text => new BooleanValueToken(text));
		}

		public static TokenAndRemaining NullValueAndRemaining(string[] broken)
		{
			return ValueAndRemaining(broken, text => new NullValueToken(text));
		}

		/// <summary>
		/// Chooses the token type for a null literal from the expected value type. With no type it
		/// builds a NullValueToken. For Text, Numeric, Boolean or DateTime it builds that type's
		/// value token from the same text. Any other type throws.
		/// </summary>
		public static TokenAndRemaining NullValueAndRemaining(string[] broken, FindConditionsType? type)
		{
			if (type == null)
				return NullValueAndRemaining(broken);
			else if (type == FindConditionsType.Text)
				return StringValueAndRemaining(broken);
			else if (type == FindConditionsType.Numeric)
				return NumericValueAndRemaining(broken);
			else if (type == FindConditionsType.Boolean)
				return BooleanValueAndRemaining(broken);
			else if (type == FindConditionsType.DateTime)
				return DateTimeValueAndRemaining(broken);
			else
				throw new ArgumentException("Cannot create a null value for type {0}.".FormatWith(ValueTypeExtensions.Name(type.Value)));
		}

		public static TokenAndRemaining ValueAndRemaining(string[] broken, Func<string, ValueToken> createToken)
		{
			return new TokenAndRemaining(createToken(broken[0]), broken[1]);
		}
	}
}
