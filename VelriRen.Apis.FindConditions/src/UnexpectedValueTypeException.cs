using System;
using System.Runtime.Serialization;

namespace VelriRen.Apis.FindConditions
{
	/// <summary>
	/// Not a SyntaxErrorException, so it carries no input position.
	/// </summary>
	[Serializable]
	public class UnexpectedValueTypeException : Exception
	{
		/// <summary>
		/// Initializes a new instance of the UnexpectedValueTypeException class.
		/// </summary>
		public UnexpectedValueTypeException() {}

		/// <summary>
		/// Initializes a new instance of the UnexpectedValueTypeException class with a
		/// specified error message.
		/// </summary>
		public UnexpectedValueTypeException(string message) : base(message) {}

		/// <summary>
		/// Initializes a new instance of the UnexpectedValueTypeException class with
		/// a specified error message and a reference to the inner exception that
		/// is the cause of this exception.
		/// </summary>
		public UnexpectedValueTypeException(string message, Exception inner) : base(message, inner) {}

		/// <summary>
		/// Initializes a new instance of the UnexpectedValueTypeException class.
		/// </summary>
		protected UnexpectedValueTypeException(SerializationInfo info, StreamingContext context)
			: base(info, context) {}
	}
}
