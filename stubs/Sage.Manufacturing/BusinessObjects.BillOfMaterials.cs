// Stand-in for the Sage 200 SDK (Sage.Manufacturing): types of Sage.Manufacturing.BusinessObjects.BillOfMaterials the Sage 200 parts use.
using System;
using System.Collections.Generic;
using Sage.Common.Data;
using Sage.ObjectStore;

namespace Sage.Manufacturing.BusinessObjects.BillOfMaterials
{
	public partial class BomComponentLine : PersistentObject { }

	public partial class BomComponentLineCollection : PersistentObjectCollection<BomComponentLine> { }

}
