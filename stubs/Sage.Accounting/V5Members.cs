// Stand-in for the Sage 200 SDK (Sage.Accounting): the members Quaberia.WeltaFen.Sage200V5 calls under the names of
// that version, and the goods receipt of a purchase order: the receipt items are read from the order's lines
// (POPOrderReturnLine rows), and posting writes the receipt (POPReceiptReturn with its POPReceiptReturnLine rows)
// and the received quantities of the order lines, refusing a receipt above the outstanding quantity unless that
// warning (Ex20655) is allowed.
using System;
using System.Collections.Generic;
using System.Linq;
using Sage.Common.Data;
using Sage.ObjectStore;

namespace Sage.Accounting.POP
{
	public partial class POPReceiptReturnAdjustment
	{
		public POPOrderReturn OrderReturn { get; set; }
		public bool DoStockMiscItems { get; set; }

		/// <summary>One item for each line of the order with a quantity still to receive.</summary>
		public void PopulateReceiptReturns()
		{
			POPOrderReturn order = OrderReturn ?? (OrderReturnDbKey != null ? PersistentObject.Fetch<POPOrderReturn>(OrderReturnDbKey.Value) : null);
			if (order == null) throw new InvalidOperationException("No purchase order to receive against.");
			OrderReturn = order;
			ReceiptReturnItems = new POPReceiptReturnItems();
			List<StoreRow> lines = order.Store.Table("POPOrderReturnLine").Where(r => Convert.ToInt64(Query.Value(r, "POPOrderReturnID") ?? 0L) == order.KeyValue).ToList();
			foreach (StoreRow row in lines.OrderBy(r => Convert.ToInt64(Query.Value(r, "PrintSequenceNumber") ?? 0L)))
			{
				POPOrderReturnLine line = PersistentObject.Fetch<POPOrderReturnLine>(order.Store, Convert.ToInt64(row["POPOrderReturnLineID"]));
				decimal outstanding = line.LineQuantity - line.ReceiptReturnQuantity;
				if (outstanding <= 0m) continue;
				POPReceiptReturnItem item = new POPReceiptReturnItem
				{
					ItemCode = line.ItemCode,
					POPOrderReturnLineID = line.KeyValue,
					POPOrderReturnID = order.KeyValue,
					DocumentDate = order.DocumentDate,
					LineQuantity = line.LineQuantity,
					OutstandingQuantity = outstanding,
					POPOrderReturnLine = line,
					StockItem = PersistentObject.FetchBy<Sage.Accounting.Stock.StockItem>(line.ItemCode),
				};
				item.TraceableType = item.StockItem != null ? item.StockItem.TraceableType : Sage.Accounting.Stock.TraceableTypeEnum.NonTraceable;
				ReceiptReturnItems.Add(item);
			}
		}

		/// <summary>Writes the receipt of the items' quantities; nothing is written when one of them cannot be received.</summary>
		public void Post()
		{
			if (OrderReturn == null || ReceiptReturnItems == null) throw new InvalidOperationException("The receipt has not been populated.");
			List<POPReceiptReturnItem> received = ReceiptReturnItems.Where(i => i.ReceiptReturnQuantity > 0m).ToList();
			foreach (POPReceiptReturnItem item in received)
			{
				if (item.ReceiptReturnQuantity > item.OutstandingQuantity && !Sage.Accounting.Application.AllowableWarnings.IsAllowed(item, typeof(Sage.Accounting.Exceptions.Ex20655Exception)))
					throw new Sage.Accounting.Exceptions.Ex20655Exception(string.Format("The quantity received for item '{0}' ({1}) is greater than the quantity outstanding ({2}).", item.ItemCode, item.ReceiptReturnQuantity, item.OutstandingQuantity));
			}
			if (received.Count == 0) throw new InvalidOperationException("There is nothing to receive.");

			CompanyStore store = OrderReturn.Store;
			StoreRow receipt = new StoreRow
			{
				["POPOrderReturnID"] = OrderReturn.KeyValue,
				["SupplierGRNNo"] = SupplierGRNNo,
				["DocumentDate"] = AdjustmentDate == DateTime.MinValue ? DateTime.Today : AdjustmentDate,
				["Narrative"] = AdjustmentNarrative,
				["DocumentType"] = (long)POPDocumentTypeEnum.EnumPOPDocumentTypeOrder,
			};
			store.Insert("POPReceiptReturn", receipt);
			long receiptKey = Convert.ToInt64(receipt["POPReceiptReturnID"]);
			receipt["DocumentNo"] = "GRN" + receiptKey.ToString("D6");
			foreach (POPReceiptReturnItem item in received)
			{
				store.Insert("POPReceiptReturnLine", new StoreRow
				{
					["POPReceiptReturnID"] = receiptKey,
					["POPOrderReturnLineID"] = item.POPOrderReturnLineID,
					["ItemCode"] = item.ItemCode,
					["ReceiptReturnQuantity"] = item.ReceiptReturnQuantity,
					["BinItemID"] = item.BinItem != null ? (object)item.BinItem.KeyValue : null,
				});
				POPOrderReturnLine line = PersistentObject.Fetch<POPOrderReturnLine>(store, item.POPOrderReturnLineID);
				line.ReceiptReturnQuantity += item.ReceiptReturnQuantity;
				line.Row["LineUnitQuantityReceived"] = line.ReceiptReturnQuantity;
			}
			store.Save();
			GRN = new Sage.Accounting.Details.GRN { POPReceiptReturn = new DbKey(receiptKey) };
		}
	}

	public partial class POPReceiptReturnItem
	{
		/// <summary>The quantity entered to receive (the line unit quantity of later versions).</summary>
		public decimal ReceiptReturnQuantity { get => LineUnitQuantity; set => LineUnitQuantity = value; }
		/// <summary>The quantity of the order line still to receive (the line unit outstanding quantity of later versions).</summary>
		public decimal OutstandingQuantity { get => LineUnitOutstandingQuantity; set => LineUnitOutstandingQuantity = value; }
		public decimal LineQuantity { get => Get<decimal>("LineQuantity"); set => Set("LineQuantity", value); }
		public Sage.Accounting.Stock.StockItem StockItem { get; set; }
		public Sage.Accounting.Stock.TraceableTypeEnum TraceableType { get => Get<Sage.Accounting.Stock.TraceableTypeEnum>("TraceableType"); set => Set("TraceableType", value); }
		public POPOrderReturnLine POPOrderReturnLine { get; set; }
	}

	public partial class POPAmendReceiptReturnAdjustment
	{
		public bool DoStockMiscItems { get; set; }
	}

	public partial class POPAmendReceiptReturnItem
	{
		public POPOrderReturnLine POPOrderReturnLine { get; set; }
		public decimal ReceiptReturnQuantity { get => LineUnitQuantity; set => LineUnitQuantity = value; }
	}
}

namespace Sage.Accounting.SOP
{
	public partial class SOPAllocationAdjustmentLine
	{
		public decimal AllocatedQuantity { get => Get<decimal>("AllocatedQuantity"); set => Set("AllocatedQuantity", value); }
		public decimal NewAllocatedQuantity { get => Get<decimal>("NewAllocatedQuantity"); set => Set("NewAllocatedQuantity", value); }
	}

	public partial class SOPAmendDespatchReceiptItem
	{
		public DbKey SOPOrderReturnLineID { get => Get<DbKey>("SOPOrderReturnLineID"); set => Set("SOPOrderReturnLineID", value); }
	}

	public partial class SOPAmendDespatchItem
	{
		public decimal DespatchQuantity { get => Get<decimal>("DespatchQuantity"); set => Set("DespatchQuantity", value); }
		public decimal NewDespatchQuantity { get => Get<decimal>("NewDespatchQuantity"); set => Set("NewDespatchQuantity", value); }
		public Sage.Accounting.PersistentSOPDespatchReceiptLine DespatchLine { get => GetRef<Sage.Accounting.PersistentSOPDespatchReceiptLine>("SOPDespatchReceiptLineID"); set => SetRef("SOPDespatchReceiptLineID", value); }
	}

	public partial class SOPAmendReceiptItem
	{
		public decimal ReceiptQuantity { get => Get<decimal>("ReceiptQuantity"); set => Set("ReceiptQuantity", value); }
		public decimal NewReceiptQuantity { get => Get<decimal>("NewReceiptQuantity"); set => Set("NewReceiptQuantity", value); }
		public Sage.Accounting.PersistentSOPDespatchReceiptLine ReceiptLine { get => GetRef<Sage.Accounting.PersistentSOPDespatchReceiptLine>("SOPDespatchReceiptLineID"); set => SetRef("SOPDespatchReceiptLineID", value); }
	}

	public partial class SOPDespatchReceiptItem
	{
		/// <summary>The order the item belongs to, read with its lines.</summary>
		public SOPDespatchReceiptItemOrder SOPOrderReturn { get => SOPOrderReturnDbKey != null ? PersistentObject.Fetch<SOPDespatchReceiptItemOrder>(SOPOrderReturnDbKey.Value) : null; }
	}

	/// <summary>A sales order (its SOPOrderReturn row) as a despatch or receipt item gives it: its order lines.</summary>
	[PersistentObject("SOPOrderReturn")]
	public partial class SOPDespatchReceiptItemOrder : PersistentObject
	{
		public SOPOrderReturnLines Lines => Children<SOPOrderReturnLines>();
	}
}

namespace Sage.Accounting.SOP.Views
{
	/// <summary>The row of a despatch or receipt item as its view shows it: the order line's key and item code.</summary>
	public partial class SOPDespatchReceiptItemView : PersistentObject
	{
		public DbKey SOPOrderReturnLineDbKey { get => Get<DbKey>("SOPOrderReturnLineDbKey"); set => Set("SOPOrderReturnLineDbKey", value); }
		public string ItemCode { get => Get<string>("ItemCode"); set => Set("ItemCode", value); }
	}
}

namespace Sage.Accounting.Details
{
	public partial class Line
	{
		public bool DeliveryDirectFromSupplier { get => Get<bool>("DeliveryDirectFromSupplier"); set => Set("DeliveryDirectFromSupplier", value); }
	}
}

namespace Sage.Accounting.Stock.Views
{
	public partial class BinItemWarehouseView
	{
		public DbKey ItemDbKey { get => Get<DbKey>("ItemDbKey"); set => Set("ItemDbKey", value); }
		public string Name { get => Get<string>("Name"); set => Set("Name", value); }
		public string BinName { get => Get<string>("BinName"); set => Set("BinName", value); }
	}
}

namespace Sage.Accounting.Stock
{
	public partial class TraceableAdjustmentItem
	{
		public bool DoNotGenerateNumbers { get; set; }
	}

	public partial class TraceableAdjustmentItems
	{
		public void Clear()
		{
			foreach (TraceableAdjustmentItem item in this.ToList()) Remove(item);
		}
	}

	public partial class STKTraceItemBatchAttributeCoordinator
	{
		private Sage.Accounting.Details.TraceableItemObject _traceableItem;

		public STKTraceItemBatchAttributeCoordinator() { STKTraceItemBatchAttributes = new STKTraceItemBatchAttributes(); }

		/// <summary>The traceable item whose batch attributes the coordinator reads.</summary>
		public Sage.Accounting.Details.TraceableItemObject TraceableItem
		{
			get => _traceableItem;
			set
			{
				_traceableItem = value;
				STKTraceItemBatchAttributes = new STKTraceItemBatchAttributes();
				STKTraceItemBatchAttributes.Query.Filters.Add(new Filter("TraceableItemID", value != null && !value.IsNew ? value.KeyValue : -1L));
			}
		}
	}
}

namespace Sage.Accounting.Exceptions
{
	public partial class Ex20592Exception : Exception
	{
		public Ex20592Exception() { }
		public Ex20592Exception(string message) : base(message) { }
	}
}
