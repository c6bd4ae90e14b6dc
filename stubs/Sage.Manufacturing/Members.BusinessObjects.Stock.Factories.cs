// Stand-in for the Sage 200 SDK (Sage.Manufacturing): the members of Sage.Manufacturing.BusinessObjects.Stock.Factories the Sage 200 parts call.
using System;
using System.Collections.Generic;
using Sage.Common.Data;
using Sage.ObjectStore;

namespace Sage.Manufacturing.BusinessObjects.Stock.Factories
{
	public partial class MseWarehouseCollectionFactory
	{
		public Sage.Manufacturing.BusinessObjects.Stock.MseWarehouseCollection CreateNew() { return new Sage.Manufacturing.BusinessObjects.Stock.MseWarehouseCollection(); }
	}

}
