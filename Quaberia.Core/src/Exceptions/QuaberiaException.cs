using System;

namespace Quaberia.Core.Exceptions
{
	/// <summary>
	/// Base class for a number of exceptions used in Quaberia.
	/// </summary>
	public class QuaberiaException : ApplicationException
	{
		/// <summary>
		/// QuaberiaException without a message.
		/// </summary>
		public QuaberiaException() : base()
		{
		}

		/// <summary>
		/// QuaberiaException with a custom message.
		/// </summary>
		/// <param name="message">A message to include with this exception.</param>
		public QuaberiaException(string message) : base(message)
		{
		}

		// HACK: Displaying the StackTrace when a QuaberiaException bubbles up the AddonManager chain is not relevant or helpful, especially when
		// the exception message is displayed in multiple places all of which are thrown exceptions with the same QuaberiaException message
		public override string StackTrace => string.Empty;
	}
}
