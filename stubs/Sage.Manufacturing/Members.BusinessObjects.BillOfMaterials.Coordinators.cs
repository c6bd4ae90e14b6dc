// Stand-in for the Sage 200 SDK (Sage.Manufacturing): the members of Sage.Manufacturing.BusinessObjects.BillOfMaterials.Coordinators the Sage 200 parts call.
using System;
using System.Collections.Generic;
using Sage.Common.Data;
using Sage.ObjectStore;

namespace Sage.Manufacturing.BusinessObjects.BillOfMaterials.Coordinators
{
	public partial class MaximumBuildCoordinator
	{
		public decimal MaximumBuildQuantity { get; set; }
	}

}

namespace Sage.Manufacturing.BusinessObjects.BillOfMaterials.Coordinators
{
	public partial class MaximumBuildCoordinator
	{
		public Sage.Manufacturing.BusinessObjects.BillOfMaterials.BomRecord BomRecord { get; set; }
		public bool AllWarehouses { get; set; }
		public Sage.Accounting.Stock.Warehouses Warehouses { get; set; }
		public void PerformMaximumBuild() { }
	}

}
