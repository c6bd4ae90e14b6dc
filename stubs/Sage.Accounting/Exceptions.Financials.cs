// Stand-in for the Sage 200 SDK (Sage.Accounting): types of Sage.Accounting.Exceptions.Financials the Sage 200 parts use.
using System;
using System.Collections.Generic;
using Sage.Common.Data;
using Sage.ObjectStore;

namespace Sage.Accounting.Exceptions.Financials
{
	public partial class Ex20285Exception : Exception
	{
		public Ex20285Exception() { }
		public Ex20285Exception(string message) : base(message) { }
	}

	public partial class Ex20416Exception : Exception
	{
		public Ex20416Exception() { }
		public Ex20416Exception(string message) : base(message) { }
	}

	public partial class Ex20885Exception : Exception
	{
		public Ex20885Exception() { }
		public Ex20885Exception(string message) : base(message) { }
	}

}
