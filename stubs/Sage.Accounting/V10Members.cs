// Stand-in for the Sage 200 SDK (Sage.Accounting): members the Sage 200 v10 part calls beyond the
// generated ones, written from its callers over the company store.
using System;
using System.Collections.Generic;
using System.Linq;
using Sage.Common.Data;
using Sage.ObjectStore;

namespace Sage.Accounting.Common
{
	public partial class ConcurrencyLockKey
	{
		public ConcurrencyLockKey() { }
		/// <summary>The key of a lock on one record (its table and key).</summary>
		public ConcurrencyLockKey(string table, string id) { Set("LockTable", table); Set("LockId", id); }
		public override string ToString() => Get<string>("LockTable") + ":" + Get<string>("LockId");
	}
}

namespace Sage.Accounting
{
	public partial class PersistentSOPOrderReturn
	{
		/// <summary>The order's key.</summary>
		public DbKey SOPOrderReturn => PrimaryKey;
	}

	public partial class PersistentSOPOrderReturnLine
	{
		/// <summary>The line's key.</summary>
		public DbKey SOPOrderReturnLine => PrimaryKey;
	}

	public partial class PersistentPOPOrderReturn
	{
		/// <summary>The order's key.</summary>
		public DbKey POPOrderReturn => PrimaryKey;
	}
}

namespace Sage.Accounting.SOP
{
	/// <summary>A despatch or receipt of an order line that an amend adjustment changes.</summary>
	public partial class SOPAmendDespatchReceiptItem
	{
		public decimal Quantity { get => Get<decimal>("Quantity"); set => Set("Quantity", value); }
		public bool DoAdjustAllocations { get; set; }
		public Sage.Accounting.Stock.TraceableAdjustment TraceableAdjustment { get; set; }
		/// <summary>The order line the item belongs to.</summary>
		public SOPTradeLine SOPTradeLine { get; set; }
		public void Dispose() { }
	}

	public partial class SOPAmendDespatchReceiptAdjustment
	{
		public void Dispose() { }
	}

	/// <summary>An order of a manual allocation adjustment, with its lines.</summary>
	public partial class AllocationManualLine
	{
		public List<SOPAllocationAdjustmentLine> AllocationAdjustmentLines { get; } = new List<SOPAllocationAdjustmentLine>();
	}
}

namespace Sage.Accounting.Stock
{
	/// <summary>The batch attributes of one traceable item of a stock item (its attribute rows), saved by Update.</summary>
	public partial class STKTraceItemBatchAttributeCoordinator
	{
		public STKTraceItemBatchAttributeCoordinator(StockItem stockItem, Sage.Accounting.Details.TraceableItemObject traceableItem, string identificationNo, bool readOnly)
		{
			ProductGroup = stockItem?.ProductGroup;
			STKTraceItemBatchAttributes = new STKTraceItemBatchAttributes();
			if (traceableItem != null && !traceableItem.IsNew)
				STKTraceItemBatchAttributes.Query.Filters.Add(new Filter("TraceableItemID", traceableItem.KeyValue));
			else
				STKTraceItemBatchAttributes.Query.Filters.Add(new Filter("IdentificationNo", identificationNo));
		}

		public void Update()
		{
			foreach (STKTraceItemBatchAttribute attribute in STKTraceItemBatchAttributes)
				attribute.Update();
		}
	}
}

namespace Sage.Accounting.Stock
{
	public partial class TraceableGoodsInAdjustment
	{
		/// <summary>Numbers the goods in from the next number: one item per unit for serial numbers, one batch for the quantity.</summary>
		public void AutoGenerateNumbers(decimal nextNumber, decimal quantity)
		{
			if (AdjustmentItems == null) AdjustmentItems = new TraceableAdjustmentItems();
			bool serial = TraceableType == TraceableTypeEnum.SerialNumber || TraceableType == TraceableTypeEnum.Serial || TraceableType == TraceableTypeEnum.SerialNo;
			int count = serial ? (int)quantity : 1;
			for (int i = 0; i < count; i++)
			{
				TraceableAdjustmentItem item = new TraceableAdjustmentItem { IdentificationNo = (nextNumber + i).ToString(System.Globalization.CultureInfo.InvariantCulture), Quantity = serial ? 1 : quantity, TraceableAdjustment = this };
				AdjustmentItems.Add(item);
			}
			if (StockItem != null) StockItem.AutoGenerateNextNumber = (long)nextNumber + count;
		}
	}
}

namespace Sage.Accounting.Details
{
	/// <summary>The type of an order or return (its enum value kept in the DocumentTypeEnum column); compares with the document type enums.</summary>
	public partial class DocumentType
	{
		public long TypeValue { get => Get<long>("DocumentTypeEnum"); set => Set("DocumentTypeEnum", value); }
		public static bool operator ==(DocumentType d, Sage.Accounting.SOP.SOPDocumentTypeEnum e) => (object)d != null && Sage.Accounting.SOP.SOPDocumentTypes.Same(d.TypeValue, (long)e);
		public static bool operator !=(DocumentType d, Sage.Accounting.SOP.SOPDocumentTypeEnum e) => !(d == e);
		public static bool operator ==(DocumentType d, Sage.Accounting.POP.POPDocumentTypeEnum e) => (object)d != null && d.TypeValue == (long)e;
		public static bool operator !=(DocumentType d, Sage.Accounting.POP.POPDocumentTypeEnum e) => !(d == e);
	}

	/// <summary>The orders a print run's filters accept.</summary>
	public partial class FilteredOrderList : IEnumerable<Sage.Accounting.SOP.SOPOrderItem>
	{
		public List<Sage.Accounting.SOP.SOPOrderItem> Items { get; } = new List<Sage.Accounting.SOP.SOPOrderItem>();
		public bool IsEmpty => Items.Count == 0;
		public IEnumerator<Sage.Accounting.SOP.SOPOrderItem> GetEnumerator() => Items.GetEnumerator();
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => Items.GetEnumerator();
	}

	public partial class ReportingService
	{
		public Sage.Accounting.Reporting.Report CreateReport() => new Sage.Accounting.Reporting.Report();
	}
}

namespace Sage.Accounting.Reporting
{
	using Sage.Accounting.Common;

	public partial class Criterion
	{
		public string Name { get; set; }
		public object Low { get; set; }
		public object High { get; set; }
		public object[] Values { get; set; }
	}

	public partial class Criteria : List<Criterion>
	{
		public Criterion Add() { Criterion c = new Criterion(); Add(c); return c; }
	}

	/// <summary>A report run: each run is kept in the company store (table ReportRun) with its layout and criteria.</summary>
	public partial class Report
	{
		public Criteria Criteria { get; } = new Criteria();
		public string FileName { get; set; }
		public OutputModeEnum OutputMode { get; set; }

		public void Run()
		{
			StoreRow row = new StoreRow();
			row["FileName"] = FileName;
			row["OutputMode"] = (long)OutputMode;
			row["Criteria"] = string.Join(";", Criteria.Select(c => c.Name + "=" + (c.Values != null ? string.Join(",", c.Values) : Convert.ToString(c.Low) + ".." + Convert.ToString(c.High))));
			CompanyStore.Active.Insert("ReportRun", row);
			CompanyStore.Active.Save();
		}
	}
}

namespace Sage.Accounting
{
	public partial class Application
	{
		/// <summary>Locks the record for this session; the lock ends when disposed.</summary>
		public static Sage.Accounting.Common.ActiveLock Lock(PersistentObject record) => new Sage.Accounting.Common.ActiveLock { Record = record };
	}
}

namespace Sage.Accounting.Common
{
	public partial class ActiveLock
	{
		public PersistentObject Record { get; set; }
	}
}

namespace Sage.Accounting.SOP
{
	/// <summary>An order in a manual allocation's order list.</summary>
	public partial class SOPAllocationView
	{
		public DbKey SOPOrderReturnDbKey { get; set; }
		public string DocumentNo { get; set; }
		public DateTime DocumentDate { get; set; }
		public string CustomerReference { get; set; }
	}

	public partial class SOPAllocationViews : List<SOPAllocationView>
	{
		public SOPAllocationView First => Count > 0 ? this[0] : null;
	}

	public partial class SOPSetting
	{
		public bool AllocateStkOnOrderEntry { get => Get<bool>("AllocateStkOnOrderEntry"); set => Set("AllocateStkOnOrderEntry", value); }
	}

	public partial class SOPProforma
	{
		/// <summary>Makes the pro-forma an order (the same record, its type changed to an order).</summary>
		public SOPOrder ConvertToOrder(bool keepProforma)
		{
			DocumentType.TypeValue = (long)SOPDocumentTypeEnum.SalesOrder;
			Update();
			SOPOrder order = new SOPOrder();
			order.Attach(Store, Row);
			return order;
		}
	}
}

namespace Sage.Accounting.SOP
{
	public partial class SOPAllocationView
	{
		public string CustomerName { get; set; }
		public decimal DocumentValue { get; set; }
	}

	/// <summary>The invoices and credit notes a print run has prepared.</summary>
	public partial class SOPInvCredPreparedItems : List<SOPInvCredPreparedItem>
	{
		public bool IsEmpty => Count == 0;
	}
}

namespace Sage.Accounting.Stock
{
	public partial class StockItem
	{
		public bool UsesSellByDate { get => Get<bool>("UsesSellByDate"); set => Set("UsesSellByDate", value); }
		public bool UsesUseByDate { get => Get<bool>("UsesUseByDate"); set => Set("UsesUseByDate", value); }
		public bool SaleFromSingleBatch { get => Get<bool>("SaleFromSingleBatch"); set => Set("SaleFromSingleBatch", value); }
	}
}

namespace Sage.Accounting.SystemManager
{
	public partial class SYSDocumentLayoutVersion
	{
		public long SYSDocumentLayoutVersionID => KeyValue;
		/// <summary>The layout file's name.</summary>
		public string Layout { get => Get<string>("Layout"); set => Set("Layout", value); }
	}
}

namespace Sage.Accounting.TradeLedger
{
	/// <summary>Handles a warning an allocation raises.</summary>
	public delegate void WarningEventHandler(object businessObject, Sage.Common.DataAccess.WarningArgs args);

	public enum EnumAllocationResetType { All }

	/// <summary>An allocation that an entry takes part in.</summary>
	public partial class AllocationEntry
	{
		public long AllocationHeaderID { get; set; }
	}

	public partial class TradingAccountEntry
	{
		public Trader Trader { get => GetRef<Trader>(TableOf(typeof(Trader)) + "ID"); set => SetRef(TableOf(typeof(Trader)) + "ID", value); }
	}

	public partial class TradingInstrument
	{
		public DateTime PostedDate { get => Get<DateTime>("PostedDate"); set => Set("PostedDate", value); }
		public DateTime DueDate { get => Get<DateTime>("DueDate"); set => Set("DueDate", value); }
		public new bool Validate() { base.Validate(); return true; }
	}

	public partial class TradingSettlementInstrument
	{
		public bool NoTransactionsWarningProcessed { get; set; }
		public Sage.Accounting.Details.DocumentToBaseCurrencyRate ChequeToAccountCurrencyRate { get => Owned<Sage.Accounting.Details.DocumentToBaseCurrencyRate>("ChequeToAccountCurrencyRate"); set => SetOwned("ChequeToAccountCurrencyRate", value); }
	}

	public partial class TradingBankInstrument
	{
		public Sage.Accounting.CashBook.Bank Bank { get => GetRef<Sage.Accounting.CashBook.Bank>(TableOf(typeof(Sage.Accounting.CashBook.Bank)) + "ID"); set => SetRef(TableOf(typeof(Sage.Accounting.CashBook.Bank)) + "ID", value); }
	}

	public partial class PostedBankAccountEntries : PersistentObjectCollection<PostedBankAccountEntry> { }

	public partial class PostedBankAccountEntry : PersistentObject { }

}

namespace Sage.Accounting.NominalLedger
{
	public partial class NominalInstrument
	{
		public DateTime PostedDate { get => Get<DateTime>("PostedDate"); set => Set("PostedDate", value); }
	}

	public partial class NominalManualJournalInstrument
	{
		public new bool Validate() { base.Validate(); return true; }
	}

	public partial class NominalAnalysisItems : PersistentObjectCollection<NominalAnalysisItem>
	{
		public void Clear() => Items.Clear();
	}

	public partial class NominalSettlementJournalInstrumentItems : PersistentObjectCollection<NominalSettlementJournalInstrumentItem> { }

	/// <summary>The posted nominal entries.</summary>
	public partial class PostedNominalEntries : PersistentObjectCollection<PostedNominalEntry> { }

	public partial class PostedNominalEntry : PersistentObject { }

	public partial class NominalModule
	{
		public PostedNominalEntries PostedEntries => new PostedNominalEntries();
		public Sage.Accounting.TradeLedger.Instrument CreateInstrument(Sage.Accounting.Common.CreateInstrumentTypeEnum type) => new NominalManualJournalInstrument();
	}

	public partial class ControlNominalCodes
	{
		/// <summary>The control code of the type (its ControlNominalCodeType column), or null.</summary>
		public ControlNominalCode this[ControlNominalCodeTypeEnum type] => this.FirstOrDefault(c => Convert.ToInt64(c.GetValue("ControlNominalCodeType") ?? -1L) == (long)type);
	}
}

namespace Sage.Accounting.TaxModule
{
	public partial class TaxAnalysisItems : PersistentObjectCollection<TaxAnalysisItem>
	{
		public void Clear() => Items.Clear();
	}

	public partial class TaxAnalysisItem
	{
		public decimal DiscountAmount { get => Get<decimal>("DiscountAmount"); set => Set("DiscountAmount", value); }
	}
}

namespace Sage.Accounting.CashBook
{
	public partial class BankSettlementJournalInstrument
	{
		public new bool Validate() { base.Validate(); return true; }
	}
}

namespace Sage.Accounting.SalesLedger
{
	public partial class SalesModule
	{
		public Sage.Accounting.TradeLedger.PostedTradingAccountEntries PostedEntries => new Sage.Accounting.TradeLedger.PostedTradingAccountEntries();
		public Sage.Accounting.TradeLedger.Instrument CreateInstrument(Sage.Accounting.Common.CreateInstrumentTypeEnum type) => Sage.Accounting.TradeLedger.TradingInstrument.For(type);
	}
}

namespace Sage.Accounting.PurchaseLedger
{
	/// <summary>The purchase ledger module.</summary>
	public partial class PurchaseModule : PersistentObject
	{
		public Sage.Accounting.TradeLedger.PostedTradingAccountEntries PostedEntries => new Sage.Accounting.TradeLedger.PostedTradingAccountEntries();
		public Sage.Accounting.TradeLedger.Instrument CreateInstrument(Sage.Accounting.Common.CreateInstrumentTypeEnum type) => Sage.Accounting.TradeLedger.TradingInstrument.For(type);
	}
}

namespace Sage.Accounting.TradeLedger
{
	public partial class TradingInstrument
	{
		/// <summary>A new instrument of the type: bank receipts and payments settle, invoices and credit notes notify.</summary>
		public static TradingInstrument For(Sage.Accounting.Common.CreateInstrumentTypeEnum type)
		{
			string name = type.ToString();
			TradingInstrument instrument = name.Contains("Bank") ? new TradingBankInstrument() : name.Contains("Discount") ? (TradingInstrument)new TradingSettlementInstrument() : new TradingNotificationInstrument();
			instrument.Set("InstrumentType", (long)type);
			return instrument;
		}
	}
}

namespace Sage.Accounting.ProjectCosting
{
	public partial class PCProjectEntries : PersistentObjectCollection<PCProjectEntry> { }


	public partial class PCProjectAdjustmentItems : PersistentObjectCollection<PCProjectAdjustmentItem> { }

	public partial class PCCostRevenueSummaryView
	{
		public long PCProjectItemID { get => Get<long>("PCProjectItemID"); set => Set("PCProjectItemID", value); }
	}

	public partial class PCProjectCostItem
	{
		public Sage.Accounting.NominalLedger.NominalSpecification DefaultRevenueNominalCode => new Sage.Accounting.NominalLedger.NominalSpecification { Code = Get<string>("DefaultRevenueNominalAccountNumber"), CostCentre = Get<string>("DefaultRevenueNominalCostCentre"), Department = Get<string>("DefaultRevenueNominalDepartment") };
	}

	public partial class PCProjectCostAdjustmentItem
	{
		public decimal CostRate { get => Get<decimal>("CostRate"); set => Set("CostRate", value); }
		public decimal ChargeRate { get => Get<decimal>("ChargeRate"); set => Set("ChargeRate", value); }
		public decimal ValueToBill { get => Get<decimal>("ValueToBill"); set => Set("ValueToBill", value); }
	}

	public partial class PCProjectRevenueAdjustmentItem
	{
		public decimal RevenueRate { get => Get<decimal>("RevenueRate"); set => Set("RevenueRate", value); }
	}

	public partial class PCProjectAnalysisCoordinator
	{
		/// <summary>The instrument the analysis belongs to.</summary>
		public object Instrument { get; set; }
	}
}

namespace Sage.Accounting
{
	public partial class PersistentSearchCategory : PersistentObject
	{
		/// <summary>The category's key.</summary>
		public DbKey SearchCategory => PrimaryKey;
	}
}

namespace Sage.Accounting.Stock
{
	public partial class StockItem
	{
		/// <summary>Stocks the item in the warehouse: a new warehouse item (row of WarehouseItem) for the item, saved with it.</summary>
		public WarehouseItem AddWarehouse(Warehouse warehouse)
		{
			WarehouseItem item = new WarehouseItem { Warehouse = warehouse };
			item.Row["ItemID"] = item.Row[KeyColumn] = PrimaryKey.Value;
			if (!IsNew) item.Update();
			return item;
		}

		/// <summary>Adds a bin of the warehouse to the item (a row of BinItem), saved with it.</summary>
		public BinItem AddLocation(string binName, Warehouse warehouse)
		{
			BinItem bin = new BinItem { BinName = binName };
			bin.Row["ItemID"] = bin.Row[KeyColumn] = PrimaryKey.Value;
			bin.Row[PersistentObject.TableOf(typeof(Warehouse)) + "ID"] = warehouse?.PrimaryKey.Value;
			if (!IsNew) bin.Update();
			return bin;
		}
	}

	/// <summary>The warehouses a stock item is held in.</summary>
	public partial class WarehouseItems : PersistentObjectCollection<WarehouseItem>
	{
	}

	public partial class ProductGroups
	{
		/// <summary>The group of the code, or null.</summary>
		public ProductGroup this[string code] => this.FirstOrDefault(g => string.Equals(Convert.ToString(g.GetValue("Code")), code, StringComparison.OrdinalIgnoreCase));
	}

	/// <summary>The search categories a product group may use.</summary>
	public partial class CandidateProductGroupSearchCategories : PersistentObjectCollection<CandidateProductGroupSearchCategory>
	{
		/// <summary>The candidate for the search category's key, or null.</summary>
		public CandidateProductGroupSearchCategory this[DbKey searchCategory] => this.FirstOrDefault(c => Convert.ToInt64(c.GetValue(PersistentObject.TableOf(typeof(SearchCategory)) + "ID") ?? 0L) == searchCategory.Value);

		public void Update()
		{
			foreach (CandidateProductGroupSearchCategory c in this)
				c.Update();
		}
	}
}

namespace Sage.Accounting.Stock
{
	/// <summary>The nominal codes of a stock item, one for each use (rows of StockItemNominalCode).</summary>
	public partial class StockItemNominalCodes : PersistentObjectCollection<StockItemNominalCode>
	{
		/// <summary>The code of the use (its NominalUsageType column), or null.</summary>
		public StockItemNominalCode this[NominalUsageTypeEnum usage] => this.FirstOrDefault(c => Convert.ToInt64(c.GetValue("NominalUsageType") ?? -1L) == (long)usage);

		/// <summary>Links the nominal code to the item.</summary>
		public void Add(Sage.Accounting.NominalLedger.NominalCode code)
		{
			StockItemNominalCode link = new StockItemNominalCode();
			link.Row[PersistentObject.TableOf(typeof(Sage.Accounting.NominalLedger.NominalCode)) + "ID"] = code?.PrimaryKey.Value;
			Add(link);
		}
	}

	public partial class CandidateProductGroupSearchCategory
	{
		public bool Selected { get => Get<bool>("Selected"); set => Set("Selected", value); }
		public CandidateProductGroupSearchValues Values => Children<CandidateProductGroupSearchValues>();
	}

	public partial class CandidateProductGroupSearchValues : PersistentObjectCollection<CandidateProductGroupSearchValue> { }
}

namespace Sage.Accounting.PurchaseLedger
{
	/// <summary>An item of a pending purchase batch: the instrument it posts.</summary>
	public partial class PendingPurchaseBatchItem
	{
		public Sage.Accounting.TradeLedger.TradingInstrument TradeInstrument { get; set; }
	}
}

namespace Sage.Accounting.POP
{
	public partial class POPMatchInvCredCoordinator
	{
		/// <summary>Posts the selected items as a purchase invoice of the supplier (a pending batch of one instrument, written to the store).</summary>
		public Sage.Accounting.PurchaseLedger.PendingPurchaseBatchEntry Post()
		{
			Sage.Accounting.TradeLedger.TradingInstrument instrument = Sage.Accounting.TradeLedger.TradingInstrument.For(Sage.Accounting.Common.CreateInstrumentTypeEnum.PurchaseInvoice);
			instrument.Trader = Supplier;
			instrument.InstrumentNo = InvoiceCreditNo;
			instrument.InstrumentDate = InvoiceCreditDate;
			decimal net = 0;
			if (InvCredItems != null)
				foreach (POPInvCredItem item in InvCredItems)
					if (item.IsSelected)
						net += item.LineUnitQuantity * Convert.ToDecimal(item.POPOrderReturnLine?.GetValue("UnitBuyingPrice") ?? 0m);
			instrument.NetValue = net;
			instrument.Update();
			PostInvoicedQuantities();
			Sage.Accounting.PurchaseLedger.PendingPurchaseBatchEntry batch = new Sage.Accounting.PurchaseLedger.PendingPurchaseBatchEntry();
			batch.BatchItems.Add(new Sage.Accounting.PurchaseLedger.PendingPurchaseBatchItem { TradeInstrument = instrument });
			return batch;
		}
	}

	public partial class POPInvCredItem
	{
		public new bool Validate() { base.Validate(); return true; }
	}
}

namespace Sage.Accounting.Stock
{
	public partial class StockItemSupplier
	{
		/// <summary>The stock item the supplier supplies (column ItemDbKey).</summary>
		public StockItem Item { get => GetRef<StockItem>("ItemDbKey"); set => SetRef("ItemDbKey", value); }
	}
}

namespace Sage.Accounting.Stock
{
	public partial class StockItem
	{
		/// <summary>A new item gets a price on every price band at its first save, as the accounts program does (zero until priced), and the company's default tax code (the sales ledger's) when it has none; its key is also its ItemID, the column that the stock tables and the SDK's Item filter name it by.</summary>
		protected override void OnSaved()
		{
			base.OnSaved();
			Row["ItemID"] = KeyValue;
			StockItemPrices prices = StockItemPrices;
			if (!prices.IsEmpty) return;
			if (GetValue("TaxCodeID") == null && Store.Table("SLSetting").Count > 0)
				Row["TaxCodeID"] = Sage.Accounting.SalesLedger.SalesLedgerFactory.Factory.Fetch().GetValue("DefaultTaxCodeID");
			foreach (Sage.Accounting.PriceBook.PriceBand band in new Sage.Accounting.PriceBook.PriceBands())
			{
				StockItemPrice price = prices.AddNew();
				price.Row["PriceBandID"] = band.KeyValue;
				price.Price = 0m;
				Sage.Accounting.Application.AllowableWarnings.Add(price, typeof(Sage.Accounting.Exceptions.PriceStructureStockItemFreeOfChargeException));
				price.Update();
			}
		}
	}
}

namespace Sage.Accounting.TradeLedger
{
	public partial class TradingInstrument
	{
		/// <summary>
		/// Posting the instrument writes its entry to the ledger's posted transactions (SLPostedCustomerTran or PLPostedSupplierTran,
		/// kept as PostedSalesAccountEntry or PostedPurchaseAccountEntry) under a new URN, with its trader transaction type and its total.
		/// </summary>
		protected override void OnSaved()
		{
			base.OnSaved();
			string type = ((Sage.Accounting.Common.CreateInstrumentTypeEnum)Get<long>("InstrumentType")).ToString();
			string table = type.StartsWith("Purchase") ? "PLPostedSupplierTran" : "SLPostedCustomerTran";
			// Saved again after posting (a new number or second reference): the posted entry takes them.
			StoreRow posted = PostingReference == null ? null : Store.Table(table).FirstOrDefault(r => Convert.ToInt64(Query.Value(r, "UniqueReferenceNumber")) == PostingReference.URN);
			if (posted != null)
			{
				posted["TransactionReference"] = InstrumentNo;
				posted["SecondReference"] = SecondReferenceNo;
				return;
			}
			StoreRow entry = new StoreRow();
			entry["UniqueReferenceNumber"] = Store.NextKey(table);
			entry["SYSTraderTranTypeID"] = FetchBy<Sage.Accounting.Details.SYSTraderTranType>(type.EndsWith("Invoice") ? "Invoice" : type.EndsWith("CreditNote") ? "Credit Note"
				: type == "SalesBankReceipt" || type == "PurchaseBankPayment" ? "PurchasePaymentSalesReceipt" : "PurchaseReceiptSalesPayment")?.KeyValue;
			entry["TransactionReference"] = InstrumentNo;
			entry["SecondReference"] = SecondReferenceNo;
			entry[type.StartsWith("Purchase") ? "PLSupplierAccountID" : "SLCustomerAccountID"] = GetValue(PersistentObject.TableOf(typeof(Trader)) + "ID");
			entry["GoodsValueInAccountCurrency"] = NetValue + TaxValue;
			entry["TaxValue"] = TaxValue;
			entry["TransactionDate"] = InstrumentDate;
			Store.Insert(table, entry);
			PostingReference = new Sage.Accounting.Common.PostingReference { URN = Convert.ToInt64(entry["UniqueReferenceNumber"]) };
		}
	}
}
