/*
 * Signals that a name was expected but not found. It adds no state of its own, and every public
 * constructor forwards to a SyntaxErrorException constructor that computes line and character from
 * the input and unparsed text.
 */
using System;
using System.Runtime.Serialization;

namespace VelriRen.Apis.FindConditions
{
	[Serializable]
	public class NameNotFoundException : SyntaxErrorException
	{
		public NameNotFoundException(string inputText, string unparsedText) : base(inputText, unparsedText) {}

		public NameNotFoundException(string inputText, string unparsedText, string message) : base(inputText, unparsedText, message) {}

		public NameNotFoundException(string inputText, string unparsedText, string message, Exception inner)
			: base(inputText, unparsedText, message, inner) {}

		protected NameNotFoundException(SerializationInfo info, StreamingContext context) : base(info, context) {}
	}
}
