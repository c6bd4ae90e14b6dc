// Stand-in for the Sage 200 SDK (Sage.Common): key helpers and the warnings raised while writing.
using System;

namespace Sage.Common.Data
{
	public partial class DbKey
	{
		public long DbValue => Value;
		public long GetDbKey() => Value;
	}
}

namespace Sage.Common.DataAccess
{
	public partial class ExceptionFailureIndicator
	{
		public Exception FailureException { get; set; }
	}

	/// <summary>A warning raised while an object is written; handlers may let it pass.</summary>
	public partial class WarningArgs : EventArgs
	{
		public WarningArgs(Exception warning) { ExceptionFailureIndicator = new ExceptionFailureIndicator { FailureException = warning }; }
		public ExceptionFailureIndicator ExceptionFailureIndicator { get; private set; }
		public bool Cancel { get; set; }
	}
}
