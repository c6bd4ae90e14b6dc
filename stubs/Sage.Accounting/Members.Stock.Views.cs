// Stand-in for the Sage 200 SDK (Sage.Accounting): the members of Sage.Accounting.Stock.Views the Sage 200 parts call.
using System;
using System.Collections.Generic;
using Sage.Common.Data;
using Sage.ObjectStore;

namespace Sage.Accounting.Stock.Views
{
	public partial class BinItemWarehouseView
	{
		public Sage.Accounting.Stock.BinItem BinItem { get => GetRef<Sage.Accounting.Stock.BinItem>(TableOf(typeof(Sage.Accounting.Stock.BinItem)) + "ID"); set => SetRef(TableOf(typeof(Sage.Accounting.Stock.BinItem)) + "ID", value); }
		public void Dispose() { }
	}

	public partial class BinItemWarehouseViews
	{
		public void Dispose() { }
	}

	public partial class WarehouseStockItemView
	{
		public Sage.Accounting.Stock.WarehouseItem WarehouseItem { get => GetRef<Sage.Accounting.Stock.WarehouseItem>(TableOf(typeof(Sage.Accounting.Stock.WarehouseItem)) + "ID"); set => SetRef(TableOf(typeof(Sage.Accounting.Stock.WarehouseItem)) + "ID", value); }
		public decimal FreeStockAvailable { get => Get<decimal>("FreeStockAvailable"); set => Set("FreeStockAvailable", value); }
	}

}
