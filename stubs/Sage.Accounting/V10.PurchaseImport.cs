// Stand-in for the Sage 200 SDK (Sage.Accounting): the members that the v10 purchase order import calls,
// written from its callers over the company store. A new order or return gets a temporary number when it is
// first saved; posting it gives it the next order number of the purchase ledger (unless a number was given),
// marks it posted and no longer new; cancelling a new document removes it with its lines, cancelling a
// posted one marks it cancelled. Lines are rows of POPOrderReturnLine that name their order.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Threading;
using Sage.Common.Data;
using Sage.ObjectStore;

namespace Sage.Accounting.Common
{
	public partial class TemporaryDocumentNumberManager
	{
		private const string Prefix = "TMP";
		private static int _last;

		/// <summary>A number that no posted document holds, for a document that is saved before it is posted.</summary>
		public static string GetNextTemporaryDocumentNumber() => Prefix + Interlocked.Increment(ref _last).ToString("D7", CultureInfo.InvariantCulture);

		public static bool IsTemporaryDocumentNumber(object documentNo) => Convert.ToString(documentNo)?.StartsWith(Prefix, StringComparison.Ordinal) == true;
	}
}

namespace Sage.Accounting
{
	public partial class PersistentPOPOrderReturnLine
	{
		/// <summary>Sets the line's tax code as the ledger works it out: the stock item's own code, else the supplier's default code.</summary>
		public void DetermineTradeLineTaxCode()
		{
			string taxColumn = TableOf(typeof(Sage.Accounting.TaxModule.TaxCode)) + "ID";
			object code = null;
			if (GetValue("ItemID") != null)
				code = Fetch<Sage.Accounting.Stock.StockItem>(Store, Convert.ToInt64(GetValue("ItemID")))?.GetValue(taxColumn);
			if (code == null)
				code = POPOrderReturn?.Supplier?.GetValue("DefaultTaxCodeID");
			if (code == null)
				throw new InvalidOperationException("No tax code can be determined for the line.");
			Row[taxColumn] = code;
		}
	}
}

namespace Sage.Accounting.SOP
{
	/// <summary>The purchase and stock ledger settings that the purchase order import reads.</summary>
	public partial class SOPSetting
	{
		public bool UseMultipleLocations => PersistentObject.Single<Sage.Accounting.Stock.StockSetting>().UseMultipleLocations;
		public bool StockNominalAcctSameAs { get => Get<bool>("StockNominalAcctSameAs"); set => Set("StockNominalAcctSameAs", value); }
		public bool UseSameCCDeptAsSupplier { get => Get<bool>("UseSameCCDeptAsSupplier"); set => Set("UseSameCCDeptAsSupplier", value); }
	}
}

namespace Sage.Accounting.TaxModule
{
	/// <summary>The tax module's lists, as its factory hands them out.</summary>
	public partial class TaxModuleEntries
	{
		public TaxCodes TaxCodes => new TaxCodes();
	}
}

namespace Sage.Accounting.ProjectCosting
{
	public partial class PCProjectCostItems : PersistentObjectCollection<PCProjectCostItem> { }
}

namespace Sage.Accounting.Stock
{
	public partial class BinItem
	{
		/// <summary>The item's holding in the bin's warehouse (the WarehouseItem of the same item and warehouse).</summary>
		public WarehouseItem WarehouseItem
		{
			get
			{
				string table = TableOf(typeof(WarehouseItem));
				StoreRow row = Store.Table(table).FirstOrDefault(r => Same(r, "WarehouseID") && (Same(r, "ItemID") || Same(r, "StockItemID")));
				return row == null ? null : Fetch<WarehouseItem>(Store, Convert.ToInt64(row[table + "ID"]));
			}
		}

		private bool Same(StoreRow other, string column) => other.ContainsKey(column) && GetValue(column) != null && Convert.ToInt64(other[column]) == Convert.ToInt64(GetValue(column));
	}

	public partial class WarehouseItem
	{
		public DbKey WarehouseDbKey { get => Get<DbKey>("WarehouseID"); set => Set("WarehouseID", value); }
	}

	public partial class StockItemUnitView
	{
		public StockItemUnit StockItemUnit => GetRef<StockItemUnit>("StockItemUnitID");
	}
}

namespace Sage.Accounting.POP
{
	public partial class POPOrder
	{
		public POPOrder()
		{
			Set("DocumentType", (long)POPDocumentTypeEnum.Order);
			Set("IsNewOrder", true);
			DocumentDate = DateTime.Today;
			POPLedger = POPLedgerFactory.Factory.Fetch();
		}
	}

	public partial class POPReturn
	{
		public POPReturn()
		{
			Set("DocumentType", (long)POPDocumentTypeEnum.Return);
			Set("IsNewOrder", true);
			DocumentDate = DateTime.Today;
			POPLedger = POPLedgerFactory.Factory.Fetch();
		}
	}

	public partial class POPOrderReturn
	{
		/// <summary>Confirms the document: it must have a supplier.</summary>
		public void Confirm()
		{
			if (Supplier == null)
				throw new InvalidOperationException("The document has no supplier account.");
			Set("IsConfirmed", true);
			Update();
		}

		/// <summary>
		/// Posts the document: one still under its temporary number gets the ledger's next number (refused
		/// when the ledger does not number documents); a document needs a supplier.
		/// </summary>
		public void Post()
		{
			if (Supplier == null)
				throw new InvalidOperationException("The document has no supplier account.");
			if (IsNew)
				Update();
			if (string.IsNullOrEmpty(DocumentNo) || Sage.Accounting.Common.TemporaryDocumentNumberManager.IsTemporaryDocumentNumber(DocumentNo))
			{
				if (!POPLedger.Setting.AutoGenOrderReturnNos)
					throw new InvalidOperationException("The purchase ledger does not number documents and the document has no number.");
				long last = Store.Table(TableName).Select(r => Convert.ToString(r.ContainsKey("DocumentNo") ? r["DocumentNo"] : null))
					.Select(n => long.TryParse(n, NumberStyles.None, CultureInfo.InvariantCulture, out long v) ? v : 0L).DefaultIfEmpty(0L).Max();
				DocumentNo = (last + 1).ToString("D10", CultureInfo.InvariantCulture);
			}
			Set("IsNewOrder", false);
			Set("Posted", true);
			if (DocumentStatus == default(Sage.Accounting.OrderProcessing.DocumentStatusEnum))
				DocumentStatus = Sage.Accounting.OrderProcessing.DocumentStatusEnum.Live;
			Update();
		}

		/// <summary>Cancels the document: a new one is removed with its lines, a posted one is marked cancelled.</summary>
		public void Cancel(bool cancelAllocatedLines)
		{
			if (IsNew)
				return;
			if (IsNewOrder)
			{
				foreach (StoreRow line in Store.Table("POPOrderReturnLine").Where(r => r.ContainsKey(KeyColumn) && Convert.ToInt64(r[KeyColumn] ?? 0L) == KeyValue).ToList())
					Store.Table("POPOrderReturnLine").Remove(line);
				Delete();
				return;
			}
			DocumentStatus = Sage.Accounting.OrderProcessing.DocumentStatusEnum.Cancelled;
			Update();
		}
	}

	public partial class POPTradeLine
	{
		/// <summary>Writes the line to its order.</summary>
		public void Post(bool recordCancelledOrderLines) => Update();
	}

	public partial class POPCommentLine
	{
		public void Post() => Update();
	}

	public partial class POPAdditionalChargeLine
	{
		public void Post() => Update();
	}

	/// <summary>Sets the project and project cost item of the lines it was made for.</summary>
	public partial class POPOrderLineCoordinator
	{
		private readonly IList _lines;

		public POPOrderLineCoordinator(IList lines) { _lines = lines; }

		public Sage.Accounting.ProjectCosting.PCProject Project
		{
			get => null;
			set { foreach (POPOrderReturnLine line in _lines) line.Row["ProjectID"] = value?.PrimaryKey.Value; }
		}

		public Sage.Accounting.ProjectCosting.PCProjectCostItem ProjectCostItem
		{
			get => null;
			set { foreach (POPOrderReturnLine line in _lines) line.Row["ProjectItemID"] = value?.PrimaryKey.Value; }
		}
	}
}
