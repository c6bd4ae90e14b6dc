// Stand-in for the Sage 200 SDK (Sage.Common): the exception manager, as version 8 calls it.
using System;
using System.Diagnostics;

namespace Sage.Common.Exceptions
{
	public static partial class ExceptionManager
	{
		/// <summary>Writes the exception's message to the debug output.</summary>
		public static void WriteExceptionMessageToDebugWindow(Exception exception)
		{
			Debug.WriteLine(exception.Message);
		}
	}
}
