using System;
using System.Runtime.Serialization;

namespace VelriRen.Apis.FindConditions
{
	/// <summary>
	/// Not a SyntaxErrorException, so it carries no input position.
	/// </summary>
	[Serializable]
	public class TokenNotFoundException : Exception
	{
		/// <summary>
		/// Initializes a new instance of the TokenNotFoundException class.
		/// </summary>
		public TokenNotFoundException() {}

		/// <summary>
		/// Initializes a new instance of the TokenNotFoundException class with a
		/// specified error message.
		/// </summary>
		public TokenNotFoundException(string message) : base(message) {}

		/// <summary>
		/// Initializes a new instance of the TokenNotFoundException class with
		/// a specified error message and a reference to the inner exception that
		/// is the cause of this exception.
		/// </summary>
		public TokenNotFoundException(string message, Exception inner) : base(message, inner) {}

		/// <summary>
		/// Initializes a new instance of the TokenNotFoundException class.
		/// </summary>
		protected TokenNotFoundException(SerializationInfo info, StreamingContext context)
			: base(info, context) {}
	}
}
