// Stand-in for the Sage 200 SDK (Sage.Accounting): the members of Sage.Accounting.Commercials the Sage 200 parts call.
using System;
using System.Collections.Generic;
using Sage.Common.Data;
using Sage.ObjectStore;

namespace Sage.Accounting.Commercials
{
	public partial class WriteOffCategories
	{
	}

}
