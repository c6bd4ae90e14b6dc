using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Lorletor.Extensions;

namespace VelriRen.Apis.FindConditions
{
	/// <summary>
	/// Holds the token that was found and the list that was allowed, for wrapping in a positioned
	/// syntax error.
	/// </summary>
	[Serializable]
	public class UnexpectedTokenException : Exception
	{
		private readonly string found;
		private readonly List<string> expected;

		/// <summary>
		/// Initializes a new instance of the UnexpectedTokenException class.
		/// </summary>
		public UnexpectedTokenException(string found, IEnumerable<string> expected)
		{
			this.found = found;
			// Copies the sequence into a list, so later changes to the source are not seen; a null
			// sequence throws here.
			this.expected = expected.ToList();
		}

		/// <summary>
		/// Initializes a new instance of the UnexpectedTokenException class with a
		/// specified error message.
		/// </summary>
		public UnexpectedTokenException(string found, IEnumerable<string> expected, string message) : base(message)
		{
			this.found = found;
			this.expected = expected.ToList();
		}

		/// <summary>
		/// Initializes a new instance of the UnexpectedTokenException class with
		/// a specified error message and a reference to the inner exception that
		/// is the cause of this exception.
		/// </summary>
		public UnexpectedTokenException(string found, IEnumerable<string> expected, string message, Exception inner)
			: base(message, inner)
		{
			this.found = found;
			this.expected = expected.ToList();
		}

		/// <summary>
		/// Initializes a new instance of the UnexpectedTokenException class.
		/// </summary>
		protected UnexpectedTokenException(SerializationInfo info, StreamingContext context)
			: base(info, context) {}

		public string Found { get { return found; } }

		public IList<string> Expected { get { return expected; } }
	}
}
