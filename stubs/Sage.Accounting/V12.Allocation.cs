// Stand-in for the Sage 200 SDK (Sage.Accounting): the members that the v12 export of sales orders and
// of stock levels reads, and the manual allocation of sales order stock that the v12 sales order
// update makes, written from their callers over the company store.
using System;
using System.Collections.Generic;
using System.Linq;
using Sage.Common.Data;
using Sage.ObjectStore;

namespace Sage.Accounting.SOP
{
	public partial class SOPOrderReturn
	{
		/// <summary>The document's status, as the business object reads it.</summary>
		public new Sage.Accounting.OrderProcessing.DocumentStatusEnum DocumentStatus { get => Get<Sage.Accounting.OrderProcessing.DocumentStatusEnum>("DocumentStatus"); set => Set("DocumentStatus", value); }
	}
}

namespace Sage.Accounting
{
	/// <summary>The delivery addresses of an order (SOPDocDelAddress rows holding its key).</summary>
	[Serializable]
	public partial class PersistentSOPDocDelAddresss : PersistentObjectCollection<PersistentSOPDocDelAddress> { }

	public partial class PersistentSOPDocDelAddress
	{
		public string TaxNo { get => Get<string>("TaxNo"); set => Set("TaxNo", value); }
		public Sage.Accounting.TaxModule.TaxCode TaxCode { get => GetRef<Sage.Accounting.TaxModule.TaxCode>(TableOf(typeof(Sage.Accounting.TaxModule.TaxCode)) + "ID"); set => SetRef(TableOf(typeof(Sage.Accounting.TaxModule.TaxCode)) + "ID", value); }
		public string Contact { get => Get<string>("Contact"); set => Set("Contact", value); }
		public string EmailAddress { get => Get<string>("EmailAddress"); set => Set("EmailAddress", value); }
		public string TelephoneNo { get => Get<string>("TelephoneNo"); set => Set("TelephoneNo", value); }
		public string FaxNo { get => Get<string>("FaxNo"); set => Set("FaxNo", value); }
	}

	/// <summary>The traceable items taken from stock by a despatch line.</summary>
	[Serializable]
	public partial class PersistentTraceSOPDespRcptLines : PersistentObjectCollection<PersistentTraceSOPDespRcptLine> { }

	/// <summary>The traceable items an allocation holds.</summary>
	[Serializable]
	public partial class PersistentTraceableAllocationBals : PersistentObjectCollection<PersistentTraceableAllocationBal> { }

	/// <summary>A batch attribute of a traceable item (a row of STKTraceItemBatchAttribute).</summary>
	public partial class PersistentSTKTraceItemBatchAttribute : PersistentObject { }

	public partial class PersistentSOPOrderReturnLine
	{
		[MetaDataField(ColumnName = "SOPOrderReturnLineID")]
		public long SOPOrderReturnLineID => KeyValue;
		/// <summary>The kind of line (0 a standard item line), as the table keeps it.</summary>
		[MetaDataField(ColumnName = "LineTypeID")]
		public long LineTypeID { get => Get<long>("LineTypeID"); set => Set("LineTypeID", value); }
	}

	public partial class PersistentStockItem
	{
		public DbKey Item => PrimaryKey;
		public long ItemID => KeyValue;
		public byte[] OpLock { get => Get<byte[]>("OpLock"); set => Set("OpLock", value); }
	}

	public partial class PersistentWarehouseItem
	{
		public byte[] OpLock { get => Get<byte[]>("OpLock"); set => Set("OpLock", value); }
		public DateTime DateTimeCreated { get => Get<DateTime>("DateTimeCreated"); set => Set("DateTimeCreated", value); }
	}
}

namespace Sage.Accounting.Details
{
	/// <summary>How an order line is fulfilled (from stock, direct to the customer ...), by its name.</summary>
	public partial class SOPOrderFulfilmentMethod
	{
		public string SOPOrderFulfilmentMethodName { get => Get<string>("SOPOrderFulfilmentMethodName"); set => Set("SOPOrderFulfilmentMethodName", value); }
	}
}

namespace Sage.Accounting.Stock
{
	public partial class TraceableBinItem
	{
		public decimal GoodsInQuantity { get => Get<decimal>("GoodsInQuantity"); set => Set("GoodsInQuantity", value); }
		public decimal QuantityReserved { get => Get<decimal>("QuantityReserved"); set => Set("QuantityReserved", value); }
	}
}

namespace Sage.Accounting.SOP
{
	/// <summary>
	/// A manual allocation of stock to sales orders: the live orders whose numbers lie in the range
	/// (PopulateManualOrders), each with an adjustment line for every item line with a quantity
	/// outstanding (PopulateManualAllocations); posting a line allocates or frees the change of its
	/// quantity from the line's warehouse holding.
	/// </summary>
	public partial class SOPAllocationAdjustment
	{
		private readonly List<SOPOrderReturn> _orders = new List<SOPOrderReturn>();

		private static readonly Sage.Accounting.OrderProcessing.DocumentStatusEnum[] Closed =
		{
			Sage.Accounting.OrderProcessing.DocumentStatusEnum.EnumDocumentStatusOnHold, Sage.Accounting.OrderProcessing.DocumentStatusEnum.OnHold,
			Sage.Accounting.OrderProcessing.DocumentStatusEnum.DocumentOnHold, Sage.Accounting.OrderProcessing.DocumentStatusEnum.EnumDocumentStatusCancelled,
			Sage.Accounting.OrderProcessing.DocumentStatusEnum.Cancelled, Sage.Accounting.OrderProcessing.DocumentStatusEnum.Completed,
			Sage.Accounting.OrderProcessing.DocumentStatusEnum.Complete, Sage.Accounting.OrderProcessing.DocumentStatusEnum.CompleteDelivered
		};

		/// <summary>Finds the sales orders, not on hold, cancelled or complete, numbered from OrderNumberFrom to OrderNumberTo.</summary>
		public void PopulateManualOrders()
		{
			_orders.Clear();
			OrderList.Clear();
			string from = Convert.ToString(OrderNumberFrom);
			string to = Convert.ToString(OrderNumberTo);
			SOPOrders orders = new SOPOrders();
			orders.Query.Filters.Add(new Filter("DocumentType", SOPDocumentTypeEnum.EnumSOPDocumentTypeSalesOrder));
			orders.Find();
			foreach (SOPOrderReturn order in orders)
			{
				if ((from.Length > 0 && string.CompareOrdinal(order.DocumentNo, from) < 0) || (to.Length > 0 && string.CompareOrdinal(order.DocumentNo, to) > 0)
					|| Closed.Contains(order.DocumentStatus))
					continue;
				_orders.Add(order);
				OrderList.Add(new SOPAllocationView { SOPOrderReturnDbKey = order.PrimaryKey, DocumentNo = order.DocumentNo, DocumentDate = order.DocumentDate,
					CustomerReference = order.Customer?.Reference, CustomerName = order.Customer?.Name, DocumentValue = order.TotalGrossValue });
			}
		}

		/// <summary>Lists, for each order found, its item lines with a quantity outstanding, each with the quantity allocated to it.</summary>
		public void PopulateManualAllocations()
		{
			ManualLines.Clear();
			foreach (SOPOrderReturn order in _orders)
			{
				AllocationManualLine manual = new AllocationManualLine();
				foreach (SOPStandardItemLine line in order.Lines.OfType<SOPStandardItemLine>())
				{
					decimal outstanding = line.LineQuantity - line.DespatchReceiptQuantity;
					if (outstanding > 0m && line.WarehouseItem != null)
						manual.AllocationAdjustmentLines.Add(SOPAllocationAdjustmentLine.For(line, outstanding));
				}
				if (manual.AllocationAdjustmentLines.Count > 0)
					ManualLines.Add(manual);
			}
		}

		/// <summary>Posts every line of the adjustment (a line already posted has no change left).</summary>
		public void PostAllocationAdjustmentLines()
		{
			foreach (AllocationManualLine manual in ManualLines)
				foreach (SOPAllocationAdjustmentLine line in manual.AllocationAdjustmentLines)
					line.Post();
		}
	}

	public partial class SOPAllocationAdjustmentLine
	{
		private decimal _posted;

		internal static SOPAllocationAdjustmentLine For(SOPStandardItemLine line, decimal outstanding)
		{
			SOPAllocationAdjustmentLine adjustment = new SOPAllocationAdjustmentLine
			{
				StandardItemLineID = line.KeyValue, ItemCode = line.ItemCode, OutstandingQuantity = outstanding, Quantity = line.AllocatedQuantity
			};
			adjustment._posted = line.AllocatedQuantity;
			return adjustment;
		}

		/// <summary>
		/// Allocates the rise in the line's quantity from its warehouse holding (refused when less stock is
		/// free, unless the warning is allowed), or gives a fall back to it.
		/// </summary>
		public void Post()
		{
			decimal change = Quantity - _posted;
			SOPStandardItemLine line = PersistentObject.Fetch<SOPStandardItemLine>(StandardItemLineID);
			Sage.Accounting.Stock.WarehouseItem holding = line?.WarehouseItem;
			if (change == 0m || holding == null)
				return;
			Sage.Accounting.Details.Holding stock = holding.Holding;
			if (change > stock.FreeStockAvailable
				&& !Sage.Accounting.Application.AllowableWarnings.IsAllowed(this, typeof(Sage.Accounting.Exceptions.AllocatedQuantityExceedsAvailableQuantityException))
				&& !Sage.Accounting.Application.AllowableWarnings.IsAllowed(this, typeof(Sage.Accounting.Exceptions.AllocatedQuantityExceedsAvailableQuantityDUPEException)))
				throw new Sage.Accounting.Exceptions.AllocatedQuantityExceedsAvailableQuantityException($"There is not enough free stock of {ItemCode} to allocate {change} ({stock.FreeStockAvailable} free).");
			if (change < 0m && -change > line.AllocatedQuantity)
				change = -line.AllocatedQuantity;
			stock.QuantityAllocated += change;
			stock.FreeStockAvailable -= change;
			holding.Update();
			if (change > 0m)
			{
				SOPAllocationLine allocation = new SOPAllocationLine { AllocatedQuantity = change };
				allocation.Row[line.KeyColumn] = line.KeyValue;
				allocation.Row["WarehouseItemID"] = holding.KeyValue;
				allocation.Update();
			}
			else
			{
				decimal free = -change;
				foreach (SOPAllocationLine allocation in line.SOPAllocationLines)
				{
					decimal taken = Math.Min(free, allocation.AllocatedQuantity);
					free -= taken;
					allocation.AllocatedQuantity -= taken;
					if (allocation.AllocatedQuantity <= 0m)
						allocation.Delete();
					else
						allocation.Update();
				}
			}
			line.AllocatedQuantity += change;
			line.Update();
			_posted = Quantity = line.AllocatedQuantity;
		}

		/// <summary>Puts the line's quantity back to what was last posted.</summary>
		public void DiscardChanges()
		{
			Quantity = _posted;
		}
	}
}
