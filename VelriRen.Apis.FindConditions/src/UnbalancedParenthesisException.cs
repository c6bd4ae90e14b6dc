using System;
using System.Runtime.Serialization;

namespace VelriRen.Apis.FindConditions
{
	/// <summary>
	/// Not a SyntaxErrorException, so it carries no input position.
	/// </summary>
	[Serializable]
	public class UnbalancedParenthesisException : Exception
	{
		/// <summary>
		/// Initializes a new instance of the UnbalancedParenthesisException class.
		/// </summary>
		public UnbalancedParenthesisException() {}

		/// <summary>
		/// Initializes a new instance of the UnbalancedParenthesisException class with a
		/// specified error message.
		/// </summary>
		public UnbalancedParenthesisException(string message) : base(message) {}

		/// <summary>
		/// Initializes a new instance of the UnbalancedParenthesisException class with
		/// a specified error message and a reference to the inner exception that
		/// is the cause of this exception.
		/// </summary>
		public UnbalancedParenthesisException(string message, Exception inner) : base(message, inner) {}

		/// <summary>
		/// Initializes a new instance of the UnbalancedParenthesisException class.
		/// </summary>
		protected UnbalancedParenthesisException(SerializationInfo info, StreamingContext context)
			: base(info, context) {}
	}
}
