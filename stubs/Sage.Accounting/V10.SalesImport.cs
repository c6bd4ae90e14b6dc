// Stand-in for the Sage 200 SDK (Sage.Accounting): the sales order members that the v10 sales order import
// calls, written from its callers over the company store. A new order, return, quote or pro-forma is saved under
// a temporary number; confirming checks its customer and products, posting numbers it from the ledger and
// allocates the stock of its item lines (refused when too little is free); cancelling a new one removes it and
// gives its stock back. Its lines (standard item, free text, comment and additional charge lines) are rows of
// SOPOrderReturnLine that name it, with their allocations in SOPAllocationLine; the warehouse stock view is
// worked out from the warehouse holdings.
using System;
using System.Collections.Generic;
using System.Linq;
using Sage.ObjectStore;

namespace Sage.Accounting.SOP
{
	public partial class SOPStandardItemLine
	{
		public Sage.Accounting.Stock.TraceableTypeEnum TraceableType { get => Get<Sage.Accounting.Stock.TraceableTypeEnum>("TraceableType"); set => Set("TraceableType", value); }
		public bool AllocateIndividualItems { get => Get<bool>("AllocateIndividualItems"); set => Set("AllocateIndividualItems", value); }
	}
}

namespace Sage.Accounting.SOP
{
	/// <summary>
	/// A new order, return, quote or pro-forma: the type it is kept under, today's date and the sales order
	/// ledger. Confirming checks it (a customer that the store holds, not on hold, lines for products that
	/// exist); posting gives it the ledger's next number (unless a number was given), allocates the stock of
	/// its item lines (refused when too little is free) and marks it live.
	/// </summary>
	public partial class SOPOrder
	{
		public SOPOrder() { NewDocument(SOPDocumentTypeEnum.EnumSOPDocumentTypeSalesOrder); }

		/// <summary>Whether the customer's balance with this order's value is over the customer's credit limit.</summary>
		public bool IsCreditLimitExceeded
		{
			get
			{
				Sage.Accounting.SalesLedger.Customer customer = Customer;
				return customer != null && customer.CreditLimit > 0m && customer.AccountBalance + LinesValue() > customer.CreditLimit;
			}
		}
	}

	public partial class SOPReturn
	{
		public SOPReturn() { NewDocument(SOPDocumentTypeEnum.EnumSOPDocumentTypeReturn); }
	}

	public partial class SOPQuote
	{
		public SOPQuote() { NewDocument(SOPDocumentTypeEnum.EnumSOPDocumentTypeSalesQuotation); }
	}

	public partial class SOPProforma
	{
		public SOPProforma() { NewDocument(SOPDocumentTypeEnum.EnumSOPDocumentTypeSalesProForma); }
	}

	public partial class SOPOrderReturn
	{
		/// <summary>The document's lines, each of its kind.</summary>
		public new SOPOrderReturnLines Lines => Children<SOPOrderReturnLines>();

		protected void NewDocument(SOPDocumentTypeEnum type)
		{
			Set("DocumentType", (long)type);
			DocumentType.TypeValue = (long)type;
			Set("IsNewOrder", true);
			DocumentDate = DateTime.Today;
			SOPLedger = SOPLedgerFactory.Factory.Fetch();
		}

		/// <summary>Cancels the document: one never posted is removed with its lines (their allocations given back), a posted one is marked cancelled.</summary>
		public void Cancel()
		{
			if (IsNew)
				return;
			if (Get<bool>("IsNewOrder"))
			{
				foreach (SOPOrderReturnLine line in Lines)
				{
					(line as SOPStandardItemLine)?.FreeStock();
					line.Delete();
				}
				// By key: a rolled back transaction leaves the store with copies of the rows.
				Store.Table(TableName).RemoveAll(r => r.ContainsKey(KeyColumn) && Convert.ToInt64(r[KeyColumn] ?? 0L) == KeyValue);
				Store.Save();
				return;
			}
			DocumentStatus = Sage.Accounting.OrderProcessing.DocumentStatusEnum.EnumDocumentStatusCancelled;
			Update();
		}

		internal decimal LinesValue() => Lines.Sum(l => l.LineQuantity * (l.UnitSellingPrice - l.UnitDiscountValue));

		/// <summary>Checks the document before it is posted: a customer the store holds and not on hold, and lines whose products exist.</summary>
		public void Confirm(params bool[] options)
		{
			Sage.Accounting.SalesLedger.Customer customer = Customer;
			if (customer == null || customer.IsNew)
				throw new InvalidOperationException("The document has no customer account.");
			if (customer.AccountIsOnHold)
				throw new Sage.Accounting.Exceptions.CustomerHasExceededCreditLimitException($"The customer account {customer.Reference} is on hold.");
			foreach (SOPStandardItemLine line in Lines.OfType<SOPStandardItemLine>())
			{
				if (line.Item == null)
					throw new InvalidOperationException($"The product {line.ItemCode} does not exist.");
			}
			Set("IsConfirmed", true);
			Update();
		}

		/// <summary>
		/// Posts the document: one under its temporary number gets the ledger's next number; the stock of each
		/// item line of an order is allocated from its warehouse (refused when less is free than the line asks
		/// for); the document becomes live unless it is on hold.
		/// </summary>
		public void Post(params bool[] options)
		{
			if (!Get<bool>("IsConfirmed"))
				throw new InvalidOperationException("The document has not been confirmed.");
			if (!Lines.Any())
				throw new InvalidOperationException("The document has no lines.");
			if (string.IsNullOrEmpty(DocumentNo) || Sage.Accounting.Common.TemporaryDocumentNumberManager.IsTemporaryDocumentNumber(DocumentNo))
			{
				long last = Store.Table(TableName).Select(r => Convert.ToString(r.ContainsKey("DocumentNo") ? r["DocumentNo"] : null))
					.Select(n => long.TryParse(n, System.Globalization.NumberStyles.None, System.Globalization.CultureInfo.InvariantCulture, out long v) ? v : 0L).DefaultIfEmpty(0L).Max();
				DocumentNo = (last + 1).ToString("D10", System.Globalization.CultureInfo.InvariantCulture);
			}
			if (this is SOPOrder)
			{
				bool allocateOnEntry = SOPLedger?.Setting?.AllocateStkOnOrderEntry == true;
				foreach (SOPStandardItemLine line in Lines.OfType<SOPStandardItemLine>())
					line.AllocateStock(allocateOnEntry);
			}
			Set("IsNewOrder", false);
			Set("Posted", true);
			if (DocumentStatus != Sage.Accounting.OrderProcessing.DocumentStatusEnum.EnumDocumentStatusOnHold)
				DocumentStatus = Sage.Accounting.OrderProcessing.DocumentStatusEnum.EnumDocumentStatusLive;
			TotalGrossValue = LinesValue();
			Update();
		}
	}

	/// <summary>The lines of an order or return: rows of SOPOrderReturnLine that name it, each read as the kind of line it was made as.</summary>
	public partial class SOPOrderReturnLines
	{
		protected override Type ItemTypeOf(StoreRow row)
		{
			string kind = Convert.ToString(Query.Value(row, "LineKind"));
			Type type = string.IsNullOrEmpty(kind) ? null : typeof(SOPOrderReturnLine).Assembly.GetType("Sage.Accounting.SOP.SOP" + kind + "Line");
			return type != null && typeof(SOPOrderReturnLine).IsAssignableFrom(type) ? type : ItemType;
		}

		/// <summary>Adds a line to the document, the line then naming it.</summary>
		public new void Add(SOPOrderReturnLine line)
		{
			if (Owner != null)
				line.SOPOrderReturn = (SOPOrderReturn)Owner;
			AddItem(line);
		}
	}

	public partial class SOPOrderReturnLine
	{
		protected void Kind(string kind) => Set("LineKind", kind);
	}

	public partial class SOPStandardItemLine
	{
		public SOPStandardItemLine()
		{
			Kind("StandardItem");
			FulfilmentMethod = Sage.Accounting.Stock.SOPOrderFulfilmentMethodEnum.FromStock;
		}

		/// <summary>
		/// Allocates the quantity to allocate (when the ledger allocates on order entry, all that is not yet allocated or
		/// despatched) from the line's warehouse holding; refused when less is free.
		/// </summary>
		internal void AllocateStock(bool allocateOnEntry)
		{
			decimal quantity = ToAllocateQuantity;
			if (quantity <= 0m && allocateOnEntry)
				quantity = LineQuantity - DespatchReceiptQuantity - AllocatedQuantity;
			Sage.Accounting.Stock.WarehouseItem holding = WarehouseItem;
			if (quantity <= 0m || holding == null)
				return;
			Sage.Accounting.Details.Holding stock = holding.Holding;
			if (stock.FreeStockAvailable < quantity && !Sage.Accounting.Application.AllowableWarnings.IsAllowed(this, typeof(Sage.Accounting.Exceptions.InsufficientFreeStockException)))
				throw new Sage.Accounting.Exceptions.InsufficientFreeStockException($"There is not enough free stock of {Item?.Code} to allocate {quantity} ({stock.FreeStockAvailable} free).");
			stock.QuantityAllocated += quantity;
			stock.FreeStockAvailable -= quantity;
			holding.Update();
			Sage.Accounting.SOP.SOPAllocationLine allocation = new Sage.Accounting.SOP.SOPAllocationLine { AllocatedQuantity = quantity };
			allocation.Row[KeyColumn] = KeyValue;
			allocation.Row["WarehouseItemID"] = holding.KeyValue;
			allocation.Update();
			AllocatedQuantity += quantity;
			ToAllocateQuantity = 0m;
			Update();
		}

		/// <summary>Gives the line's allocated stock back to its warehouse holding.</summary>
		internal void FreeStock()
		{
			Sage.Accounting.Stock.WarehouseItem holding = WarehouseItem;
			if (AllocatedQuantity <= 0m || holding == null)
				return;
			Sage.Accounting.Details.Holding stock = holding.Holding;
			stock.QuantityAllocated -= AllocatedQuantity;
			stock.FreeStockAvailable += AllocatedQuantity;
			holding.Update();
			foreach (Sage.Accounting.SOP.SOPAllocationLine allocation in SOPAllocationLines)
				allocation.Delete();
			AllocatedQuantity = 0m;
		}
	}

	public partial class SOPFreeTextLine
	{
		public SOPFreeTextLine() { Kind("FreeText"); }
	}

	public partial class SOPCommentLine
	{
		public SOPCommentLine() { Kind("Comment"); }
	}

	public partial class SOPAdditionalChargeLine
	{
		public SOPAdditionalChargeLine() { Kind("AdditionalCharge"); }
	}

	public partial class SOPAdditionalCharge
	{
		public string Code { get => Get<string>("Code"); set => Set("Code", value); }
	}

	public partial class SOPPaymentMethods
	{
		public SOPPaymentMethods() { }
		public SOPPaymentMethods(bool includeInactive) { }
	}
}

namespace Sage.Accounting.Stock
{
	public partial class StockSetting
	{
		public bool PostCOSForSOP { get => Get<bool>("PostCOSForSOP"); set => Set("PostCOSForSOP", value); }
	}
}

namespace Sage.Accounting.ProjectCosting
{
	public partial class PCProjectStatusView
	{
		public long PCProjectItemID { get => Get<long>("PCProjectItemID"); set => Set("PCProjectItemID", value); }
	}

	/// <summary>The cost or revenue items of a project that the given integration options may use.</summary>
	public partial class PCProjectCostAndGroupItemViews
	{
		public PCProjectCostAndGroupItemViews() { }

		public PCProjectCostAndGroupItemViews(PCProjectItem project, PCIntegrationOptionTypeEnum option, Sage.Accounting.Common.CostRevenueTypeEnum type) : this(project, new[] { option }, type) { }

		public PCProjectCostAndGroupItemViews(PCProjectItem project, PCIntegrationOptionTypeEnum[] options, Sage.Accounting.Common.CostRevenueTypeEnum type)
		{
			Query.Filters.Add(new Filter("PCProjectID", project.KeyValue));
			Query.Filters.Add(new Filter("CostRevenueType", (long)type));
		}
	}
}

namespace Sage.Accounting.Stock.Views
{
	/// <summary>
	/// The stock of an item in each warehouse, as the sales order import reads it: one row for each WarehouseItem,
	/// with its item, its warehouse's name and sales-trading flag, and its holding's confirmed and free stock
	/// (worked out from the store whenever the view is made).
	/// </summary>
	public partial class WarehouseStockItemViews
	{
		public WarehouseStockItemViews()
		{
			List<StoreRow> view = Store.Table(TableName);
			view.Clear();
			foreach (Sage.Accounting.Stock.WarehouseItem holding in new Sage.Accounting.Stock.WarehouseItems())
			{
				Sage.Accounting.Stock.Warehouse warehouse = holding.Warehouse;
				Sage.Accounting.Details.Holding stock = holding.Holding;
				view.Add(new StoreRow
				{
					[TableName + "ID"] = holding.KeyValue,
					["WarehouseItemID"] = holding.KeyValue,
					["ItemID"] = holding.GetValue("ItemID"),
					["WarehouseID"] = holding.GetValue("WarehouseID"),
					["WarehouseName"] = warehouse?.Name,
					["UseForSalesTrading"] = warehouse != null && Convert.ToBoolean(warehouse.GetValue("UseForSalesTrading") ?? false),
					["ConfirmedQtyInStock"] = stock.QuantityInStock,
					["FreeStockAvailable"] = stock.FreeStockAvailable,
				});
			}
		}
	}
}

namespace Sage.Accounting
{
	public partial class PersistentSOPOrderReturnLine
	{
		/// <summary>The stock allocated to the line: rows of SOPAllocationLine that name it.</summary>
		public List<Sage.Accounting.SOP.SOPAllocationLine> SOPAllocationLines => IsNew ? new List<Sage.Accounting.SOP.SOPAllocationLine>()
			: Store.Table("SOPAllocationLine").Where(r => r.ContainsKey(KeyColumn) && Convert.ToInt64(r[KeyColumn] ?? 0L) == KeyValue)
				.Select(r => { var line = new Sage.Accounting.SOP.SOPAllocationLine(); line.Attach(Store, r); return line; }).ToList();

		/// <summary>Takes the line off its order, giving back its allocated stock: a copy is kept among the cancelled lines when the ledger records them.</summary>
		public void RemoveLine(bool recordCancelledLines)
		{
			(this as Sage.Accounting.SOP.SOPStandardItemLine)?.FreeStock();
			if (IsNew)
				return;
			if (recordCancelledLines)
				Store.Insert("SOPCancelledLine", new StoreRow(Row));
			Delete();
		}

		/// <summary>Removes a line that was added to its order in this session.</summary>
		public void CancelNewLine()
		{
			(this as Sage.Accounting.SOP.SOPStandardItemLine)?.FreeStock();
			Delete();
		}

		/// <summary>Sets the line's tax code as the ledger works it out: the stock item's own code, else the customer's default code.</summary>
		public void DetermineTradeLineTaxCode()
		{
			string taxColumn = TableOf(typeof(Sage.Accounting.TaxModule.TaxCode)) + "ID";
			object code = null;
			if (GetValue("ItemID") != null)
				code = Fetch<Sage.Accounting.Stock.StockItem>(Store, Convert.ToInt64(GetValue("ItemID")))?.GetValue(taxColumn);
			if (code == null)
				code = SOPOrderReturn?.Customer?.GetValue("DefaultTaxCodeID");
			if (code == null)
				throw new InvalidOperationException("No tax code can be determined for the line.");
			Row[taxColumn] = code;
		}
	}
}
