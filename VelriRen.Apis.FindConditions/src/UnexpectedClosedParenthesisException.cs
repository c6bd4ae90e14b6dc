/*
 * Reports a closing parenthesis with no open one before it. The two-argument constructor supplies
 * a fixed message and the others take the caller's message; every public constructor passes the
 * input and unparsed text to SyntaxErrorException for line and character.
 */
using System;
using System.Runtime.Serialization;

namespace VelriRen.Apis.FindConditions
{
	[Serializable]
	public class UnexpectedClosedParenthesisException : SyntaxErrorException
	{
		public UnexpectedClosedParenthesisException(string inputText, string unparsedText)
			: this(
				inputText,
				unparsedText,
				"A closed parenthesis was found for which there was no matching open parenthesis."
			) {}

		public UnexpectedClosedParenthesisException(string inputText, string unparsedText, string message) : base(inputText, unparsedText, message) {}

		public UnexpectedClosedParenthesisException(string inputText, string unparsedText, string message, Exception inner)
			: base(inputText, unparsedText, message, inner) {}

		protected UnexpectedClosedParenthesisException(SerializationInfo info, StreamingContext context)
			: base(info, context) {}
	}
}
