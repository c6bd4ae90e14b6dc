// Stand-in for the Sage 200 SDK (Sage.Accounting): types of Sage.Accounting.Stock.Views the Sage 200 parts use.
using System;
using System.Collections.Generic;
using Sage.Common.Data;
using Sage.ObjectStore;

namespace Sage.Accounting.Stock.Views
{
	public partial class BinItemWarehouseView : PersistentObject { }

	public partial class WarehouseStockItemView : PersistentObject { }

	public partial class WarehouseStockItemViews : PersistentObjectCollection<WarehouseStockItemView> { }

}

namespace Sage.Accounting.Stock.Views
{
	public partial class BinItemWarehouseViews : PersistentObjectCollection<BinItemWarehouseView> { }

}
