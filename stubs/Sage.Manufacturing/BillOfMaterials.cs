// Stand-in for the Sage 200 SDK (Sage.Manufacturing): bills of materials and the manufacturing
// warehouses, over the company store.
using System;
using Sage.Common.Data;
using Sage.ObjectStore;

namespace Sage.Manufacturing.BusinessObjects.BillOfMaterials
{
	public partial class BomRecord : PersistentObject { }

	public partial class BomRecordCollection : PersistentObjectCollection<BomRecord> { }

	public partial class BuildPackageSelector : PersistentObject
	{
		public DefaultBuildPackage DefaultBuildPackage { get; set; }
	}

	public partial class DefaultBuildPackage : PersistentObject
	{
		public BomComponentLineCollection BomComponentLineCollection { get; set; }
	}
}

namespace Sage.Manufacturing.BusinessObjects.BillOfMaterials.Factories
{
	public partial class BomRecordCollectionFactory
	{
		public static BomRecordCollectionFactory Factory { get; } = new BomRecordCollectionFactory();
	}

	public partial class BomRecordFactory
	{
		public static BomRecordFactory Factory { get; } = new BomRecordFactory();
	}

	public partial class MaximumBuildCoordinatorFactory
	{
		public static MaximumBuildCoordinatorFactory Factory { get; } = new MaximumBuildCoordinatorFactory();
	}
}

namespace Sage.Manufacturing.BusinessObjects.BillOfMaterials.Coordinators
{
	public partial class MaximumBuildCoordinator : IDisposable
	{
		public void Dispose() { }
	}
}

namespace Sage.Manufacturing.BusinessObjects.Stock
{
	public partial class MseWarehouse : Sage.Accounting.Stock.Warehouse { }

	public partial class MseWarehouseCollection : PersistentObjectCollection<MseWarehouse> { }
}

namespace Sage.Manufacturing.BusinessObjects.Stock.Factories
{
	public partial class MseWarehouseCollectionFactory
	{
		public static MseWarehouseCollectionFactory Factory { get; } = new MseWarehouseCollectionFactory();
	}
}
