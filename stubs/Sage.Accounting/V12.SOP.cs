// Stand-in for the Sage 200 SDK (Sage.Accounting): the sales order members that the Sage 200 v12 part calls.
using System;
using System.Collections.Generic;
using System.Linq;
using Sage.Accounting.Common;
using Sage.ObjectStore;

namespace Sage.Accounting.SOP
{
	/// <summary>The sales orders: the order and return documents whose type is a sales order, read as orders.</summary>
	public partial class SOPOrders
	{
		protected override Type ItemType => typeof(SOPOrder);
	}

	/// <summary>
	/// Prints order acknowledgements: takes the sales orders not yet acknowledged (one order when a
	/// single order number is set) and marks them printed.
	/// </summary>
	public partial class SOPPrintOrderAckCoordinator
	{
		private List<SOPOrderReturn> _orders = new List<SOPOrderReturn>();

		public void ClearCriteria()
		{
			SingleOrderNumber = null;
			_orders.Clear();
		}

		public void PopulateOrderAcks()
		{
			var orders = new SOPOrders();
			orders.Query.Filters.Add(new Filter("DocumentType", SOPDocumentTypeEnum.EnumSOPDocumentTypeSalesOrder));
			if (SingleOrderNumber != null)
			{
				orders.Query.Filters.Add(new Filter("DocumentNo", SingleOrderNumber));
			}
			orders.Find();
			_orders = orders.Where(o => o.DocumentPrintStatus != DocumentPrintStatusEnum.prnPrinted).ToList();
		}

		public void UpdatePrintStatus()
		{
			foreach (SOPOrderReturn order in _orders)
			{
				order.DocumentPrintStatus = DocumentPrintStatusEnum.prnPrinted;
				order.Update();
			}
			_orders.Clear();
		}
	}
}
