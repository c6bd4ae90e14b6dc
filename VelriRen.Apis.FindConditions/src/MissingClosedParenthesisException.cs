/*
 * Reports an expression that ends while open parentheses remain. It carries the count of missing
 * closers alongside the position data that SyntaxErrorException derives from the input and
 * unparsed text.
 */
using System;
using System.Runtime.Serialization;
using Lorletor.Extensions;

namespace VelriRen.Apis.FindConditions
{
	[Serializable]
	public class MissingClosedParenthesisException : SyntaxErrorException
	{
		/// <summary>
		/// With a count of 2, the message reads "Closed parenthesis not found. Expected 2 more.";
		/// the other constructors leave the count at 0.
		/// </summary>
		public MissingClosedParenthesisException(string inputText, string unparsedText, int numberOfMissingClosedParenthesis)
			: this(inputText, unparsedText, "Closed parenthesis not found. Expected {0} more.".FormatWith(numberOfMissingClosedParenthesis))
		{
			NumberOfMissingClosedParenthesis = numberOfMissingClosedParenthesis;
		}

		public MissingClosedParenthesisException(string inputText, string unparsedText, string message) : base(inputText, unparsedText, message) {}

		public MissingClosedParenthesisException(string inputText, string unparsedText, string message, Exception inner)
			: base(inputText, unparsedText, message, inner) {}

		protected MissingClosedParenthesisException(SerializationInfo info, StreamingContext context)
			: base(info, context) {}

		public int NumberOfMissingClosedParenthesis { get; set; }
	}
}
