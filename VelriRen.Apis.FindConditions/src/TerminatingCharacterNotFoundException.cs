/*
 * Reports input in which a closing character never appears, recording the expected character
 * alongside the SyntaxErrorException position data.
 */
using System;
using System.Runtime.Serialization;
using Lorletor.Extensions;

namespace VelriRen.Apis.FindConditions
{
	[Serializable]
	public class TerminatingCharacterNotFoundException : SyntaxErrorException
	{
		/// <summary>
		/// The expected character is wrapped in single quotes, and then quote characters are
		/// swapped for words. With a double quote, the message becomes "Expecting to find a closing
		/// double quote character, but none found."; with a single quote, the ''' sequence becomes
		/// single quote.
		/// </summary>
		public TerminatingCharacterNotFoundException(string inputText, string unparsedText, char expected)
			: this(
				inputText,
				unparsedText,
				expected,
				"Expecting to find a closing '{0}' character, but none found.".FormatWith(
					expected.ToString()
				).Replace(
					"'''",
					"single quote"
				).Replace(
					"'\"'",
					"double quote"
				)
			) {}

		public TerminatingCharacterNotFoundException(string inputText, string unparsedText, char expected, string message)
			: this(inputText, unparsedText, expected, message, null) {}

		/// <summary>
		/// Initializes a new instance of the TerminatingCharacterNotFoundException class.
		/// </summary>
		public TerminatingCharacterNotFoundException(string inputText, string unparsedText, char expected, string message, Exception inner)
			: base(inputText, unparsedText, message, inner)
		{
			ExpectedCharacter = expected;
		}

		/// <summary>
		/// Initializes a new instance of the TerminatingCharacterNotFoundException class.
		/// </summary>
		protected TerminatingCharacterNotFoundException(SerializationInfo info, StreamingContext context)
			: base(info, context) {}

		public char ExpectedCharacter { get; set; }
	}
}
