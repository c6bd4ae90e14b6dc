using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Lorletor.Extensions;

namespace VelriRen.Apis.FindConditions
{
	/// <summary>
	/// Raised when a logical operator was expected; it copies what was found and the expected
	/// choices from the inner token error.
	/// </summary>
	[Serializable]
	public class LogicalOperatorNotFoundException : SyntaxErrorException
	{
		/// <summary>
		/// Initializes a new instance of the LogicalOperatorNotFoundException class.
		/// </summary>
		public LogicalOperatorNotFoundException(string inputText, string unparsedText, UnexpectedTokenException inner)
			: this(inputText, unparsedText, "Expected a logical operator, but found \"{0}\" instead.".FormatWith(inner.Found), inner)
		{
			// Found and Expected are set only by this constructor.
			Found = inner.Found;
			Expected = inner.Expected;
		}

		/// <summary>
		/// Initializes a new instance of the LogicalOperatorNotFoundException class.
		/// </summary>
		public LogicalOperatorNotFoundException(string inputText, string unparsedText)
			: base(inputText, unparsedText) {}

		/// <summary>
		/// Initializes a new instance of the LogicalOperatorNotFoundException class with
		/// a specified error message.
		/// </summary>
		public LogicalOperatorNotFoundException(string inputText, string unparsedText, string message)
			: base(inputText, unparsedText, message) {}

		/// <summary>
		/// Initializes a new instance of the LogicalOperatorNotFoundException class with
		/// a specified error message and a reference to the inner exception that
		/// is the cause of this exception.
		/// </summary>
		public LogicalOperatorNotFoundException(string inputText, string unparsedText, string message, Exception inner)
			: base(inputText, unparsedText, message, inner) {}

		/// <summary>
		/// Initializes a new instance of the LogicalOperatorNotFoundException class.
		/// </summary>
		protected LogicalOperatorNotFoundException(SerializationInfo info, StreamingContext context)
			: base(info, context) {}

		public string Found { get; set; }

		public IList<string> Expected { get; set; }
	}
}
