/*
 * Type tests and checked downcasts from Token to its operator and value subclasses. The tests
 * return false for a token of another type. The conversions throw an ArgumentException naming the
 * token and the wanted type instead of returning null.
 */
using System;
using Lorletor.Extensions;

namespace VelriRen.Apis.FindConditions
{
	public static class TokenConversionExtensions
	{
		public static bool IsLogicalOperatorToken(this Token token)
		{
			return token.isTypeOf<LogicalOperatorToken>();
		}

		public static bool IsConditionalOperatorToken(this Token token)
		{
			return token.isTypeOf<ConditionalOperatorToken>();
		}

		/// <summary>
		/// A null token also yields false, since "as" on null gives null.
		/// </summary>
		static bool isTypeOf<T>(this Token token) where T : Token
		{
			return (token as T) != null;
		}

		public static LogicalOperatorToken ToLogicalOperatorToken(this Token token)
		{
			return token.to<LogicalOperatorToken>();
		}

		public static ConditionalOperatorToken ToConditionalOperatorToken(this Token token)
		{
			return token.to<ConditionalOperatorToken>();
		}

		public static ValueToken ToValueToken(this Token token)
		{
			return token.to<ValueToken>();
		}

		/// <summary>
		/// The error message shows the token and the simple name of the wanted type.
		/// </summary>
		static T to<T>(this Token token) where T : Token
		{
			var result = token as T;
			if (result == null)
				throw new ArgumentException("Could not convert \"{0}\" to a {1}.".FormatWith(token, typeof(T).Name));
			return result;
		}
	}

}
