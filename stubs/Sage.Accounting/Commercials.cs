// Stand-in for the Sage 200 SDK (Sage.Accounting): types of Sage.Accounting.Commercials the Sage 200 parts use.
using System;
using System.Collections.Generic;
using Sage.Common.Data;
using Sage.ObjectStore;

namespace Sage.Accounting.Commercials
{
	public partial class WriteOffCategory : PersistentObject { }

	public partial class WriteOffCategories : PersistentObjectCollection<WriteOffCategory> { }

}
