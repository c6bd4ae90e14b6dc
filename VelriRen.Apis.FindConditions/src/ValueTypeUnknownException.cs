using System;
using System.Runtime.Serialization;

namespace VelriRen.Apis.FindConditions
{
	/// <summary>
	/// Not a SyntaxErrorException, so it carries no input position.
	/// </summary>
	[Serializable]
	public class ValueTypeUnknownException : Exception
	{
		/// <summary>
		/// Initializes a new instance of the ValueTypeUnknownException class.
		/// </summary>
		public ValueTypeUnknownException() {}

		/// <summary>
		/// Initializes a new instance of the ValueTypeUnknownException class with a
		/// specified error message.
		/// </summary>
		public ValueTypeUnknownException(string message) : base(message) {}

		/// <summary>
		/// Initializes a new instance of the ValueTypeUnknownException class with
		/// a specified error message and a reference to the inner exception that
		/// is the cause of this exception.
		/// </summary>
		public ValueTypeUnknownException(string message, Exception inner) : base(message, inner) {}

		/// <summary>
		/// Initializes a new instance of the ValueTypeUnknownException class.
		/// </summary>
		protected ValueTypeUnknownException(SerializationInfo info, StreamingContext context)
			: base(info, context) {}
	}
}
