/*
 * Signals that a value was expected but not found. It adds no state of its own, and every public
 * constructor forwards to a SyntaxErrorException constructor that computes line and character from
 * the input and unparsed text.
 */
using System;
using System.Runtime.Serialization;

namespace VelriRen.Apis.FindConditions
{
	[Serializable]
	public class ValueNotFoundException : SyntaxErrorException
	{
		public ValueNotFoundException(string inputText, string unparsedText) : base(inputText, unparsedText) {}

		public ValueNotFoundException(string inputText, string unparsedText, string message) : base(inputText, unparsedText, message) {}

		public ValueNotFoundException(string inputText, string unparsedText, string message, Exception inner)
			: base(inputText, unparsedText, message, inner) {}

		protected ValueNotFoundException(SerializationInfo info, StreamingContext context) : base(info, context) {}
	}
}
