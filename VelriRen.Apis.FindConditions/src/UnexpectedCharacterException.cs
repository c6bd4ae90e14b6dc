using System;
using System.Runtime.Serialization;
using Lorletor.Extensions;

namespace VelriRen.Apis.FindConditions
{
	/// <summary>
	/// Holds the character that was expected; the serialization constructor leaves it at its
	/// default.
	/// </summary>
	[Serializable]
	public class UnexpectedCharacterException : Exception
	{
		private readonly char expected;

		/// <summary>
		/// Initializes a new instance of the UnexpectedCharacterException class.
		/// </summary>
		public UnexpectedCharacterException(char expected)
		{
			this.expected = expected;
		}

		/// <summary>
		/// Initializes a new instance of the UnexpectedCharacterException class with a
		/// specified error message.
		/// </summary>
		public UnexpectedCharacterException(char expected, string message) : base(message)
		{
			this.expected = expected;
		}

		/// <summary>
		/// Initializes a new instance of the UnexpectedCharacterException class with
		/// a specified error message and a reference to the inner exception that
		/// is the cause of this exception.
		/// </summary>
		public UnexpectedCharacterException(char expected, string message, Exception inner) : base(message, inner)
		{
			this.expected = expected;
		}

		/// <summary>
		/// Initializes a new instance of the UnexpectedCharacterException class.
		/// </summary>
		protected UnexpectedCharacterException(SerializationInfo info, StreamingContext context)
			: base(info, context) {}

		public char Expected { get { return expected; } }
	}
}
