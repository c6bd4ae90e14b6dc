// Stand-in for the Sage 200 SDK (Sage.Accounting): types of Sage.Accounting.Exceptions.Commercials the Sage 200 parts use.
using System;
using System.Collections.Generic;
using Sage.Common.Data;
using Sage.ObjectStore;

namespace Sage.Accounting.Exceptions.Commercials
{
	public partial class Ex20934Exception : Exception
	{
		public Ex20934Exception() { }
		public Ex20934Exception(string message) : base(message) { }
	}

}
