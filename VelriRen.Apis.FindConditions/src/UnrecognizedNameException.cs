using System;
using System.Runtime.Serialization;

namespace VelriRen.Apis.FindConditions
{
	/// <summary>
	/// Not a SyntaxErrorException, so it carries no input position.
	/// </summary>
	[Serializable]
	public class UnrecognizedNameException : Exception
	{
		/// <summary>
		/// Initializes a new instance of the UnrecognizedNameException class.
		/// </summary>
		public UnrecognizedNameException() {}

		/// <summary>
		/// Initializes a new instance of the UnrecognizedNameException class with a
		/// specified error message.
		/// </summary>
		public UnrecognizedNameException(string message) : base(message) {}

		/// <summary>
		/// Initializes a new instance of the UnrecognizedNameException class with
		/// a specified error message and a reference to the inner exception that
		/// is the cause of this exception.
		/// </summary>
		public UnrecognizedNameException(string message, Exception inner) : base(message, inner) {}

		/// <summary>
		/// Initializes a new instance of the UnrecognizedNameException class.
		/// </summary>
		protected UnrecognizedNameException(SerializationInfo info, StreamingContext context)
			: base(info, context) {}
	}
}
