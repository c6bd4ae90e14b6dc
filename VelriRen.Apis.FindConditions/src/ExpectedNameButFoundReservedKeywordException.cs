/*
 * Reports a reserved keyword found where a name was expected. The first constructor builds its
 * message from that keyword and passes it, with no inner exception, to the InvalidNameException
 * message constructor, whose SyntaxErrorException base derives line and character from the input
 * and unparsed text.
 */
using System;
using System.Runtime.Serialization;
using Lorletor.Extensions;

namespace VelriRen.Apis.FindConditions
{
	[Serializable]
	public class ExpectedNameButFoundReservedKeywordException : InvalidNameException
	{
		public ExpectedNameButFoundReservedKeywordException(string inputText, string unparsedText, string invalidName)
			: base(
				inputText,
				unparsedText,
				"Expected a name, but found the reserved keyword \"{0}\" isntead.".FormatWith(
					invalidName
				),
				null
			) {}

		public ExpectedNameButFoundReservedKeywordException(string inputText, string unparsedText, string message, Exception inner)
			: base(inputText, unparsedText, message, inner) {}

		protected ExpectedNameButFoundReservedKeywordException(SerializationInfo info, StreamingContext context) : base(info, context) {}
	}
}
