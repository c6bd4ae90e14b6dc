// Stand-in for the Sage 200 SDK (Sage.Manufacturing): the members of Sage.Manufacturing.BusinessObjects.BillOfMaterials the Sage 200 parts call.
using System;
using System.Collections.Generic;
using Sage.Common.Data;
using Sage.ObjectStore;

namespace Sage.Manufacturing.BusinessObjects.BillOfMaterials
{
	public partial class BomRecord
	{
		public void Dispose() { }
		public BuildPackageSelector BuildPackageSelector { get => GetRef<BuildPackageSelector>(TableOf(typeof(BuildPackageSelector)) + "ID"); set => SetRef(TableOf(typeof(BuildPackageSelector)) + "ID", value); }
	}

}

namespace Sage.Manufacturing.BusinessObjects.BillOfMaterials
{
	public partial class BomComponentLine
	{
		public long BomComponentLineID { get => Get<long>("BomComponentLineID"); set => Set("BomComponentLineID", value); }
		public string StockCode { get => Get<string>("StockCode"); set => Set("StockCode", value); }
		public decimal Quantity { get => Get<decimal>("Quantity"); set => Set("Quantity", value); }
		public int SequenceNumber { get => Get<int>("SequenceNumber"); set => Set("SequenceNumber", value); }
		public string UnitOfMeasure { get => Get<string>("UnitOfMeasure"); set => Set("UnitOfMeasure", value); }
	}

}

namespace Sage.Manufacturing.BusinessObjects.BillOfMaterials
{
	public partial class DefaultBuildPackage
	{
	}

}
