// Stand-in for the Sage 200 SDK (Sage.Manufacturing): the members of Sage.Manufacturing.BusinessObjects.BillOfMaterials.Factories the Sage 200 parts call.
using System;
using System.Collections.Generic;
using Sage.Common.Data;
using Sage.ObjectStore;

namespace Sage.Manufacturing.BusinessObjects.BillOfMaterials.Factories
{
	public partial class BomRecordCollectionFactory
	{
		public Sage.Manufacturing.BusinessObjects.BillOfMaterials.BomRecordCollection Fetch(object arg0) { var list = new Sage.Manufacturing.BusinessObjects.BillOfMaterials.BomRecordCollection(); list.Query.Filters.Add(new Filter("Code", arg0)); list.Find(); return list; }
	}

	public partial class BomRecordFactory
	{
		public Sage.Manufacturing.BusinessObjects.BillOfMaterials.BomRecord FetchLatestActive(object arg0) { return PersistentObject.FetchBy<Sage.Manufacturing.BusinessObjects.BillOfMaterials.BomRecord>(arg0); }
	}

	public partial class MaximumBuildCoordinatorFactory
	{
		public Sage.Manufacturing.BusinessObjects.BillOfMaterials.Coordinators.MaximumBuildCoordinator CreateNew() { return new Sage.Manufacturing.BusinessObjects.BillOfMaterials.Coordinators.MaximumBuildCoordinator(); }
	}

}
