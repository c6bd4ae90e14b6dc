using System;
using System.Runtime.Serialization;
using Lorletor.Extensions;

namespace VelriRen.Apis.FindConditions
{
	/// <summary>
	/// Raised for a name that breaks the naming rule stated in its message.
	/// </summary>
	[Serializable]
	public class InvalidNameException : SyntaxErrorException
	{
		/// <summary>
		/// Initializes a new instance of the InvalidNameException class.
		/// </summary>
		public InvalidNameException(string inputText, string unparsedText, string invalidName)
			: this(inputText, unparsedText, "\"{0}\" is not a valid name. Names can only contain letters, digits, and underscores, and cannot begin with a digit.".FormatWith(invalidName), null)
		{
			// InvalidName is set only by this constructor.
			InvalidName = invalidName;
		}

		/// <summary>
		/// Initializes a new instance of the InvalidNameException class with
		/// a specified error message and a reference to the inner exception that
		/// is the cause of this exception.
		/// </summary>
		public InvalidNameException(string inputText, string unparsedText, string message, Exception inner)
			: base(inputText, unparsedText, message, inner) {}

		/// <summary>
		/// Initializes a new instance of the InvalidNameException class.
		/// </summary>
		protected InvalidNameException(SerializationInfo info, StreamingContext context)
			: base(info, context) {}

		public string InvalidName { get; set; }
	}
}
