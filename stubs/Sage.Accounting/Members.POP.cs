// Stand-in for the Sage 200 SDK (Sage.Accounting): the members of Sage.Accounting.POP the Sage 200 parts call.
using System;
using System.Collections.Generic;
using System.Linq;
using Sage.Common.Data;
using Sage.ObjectStore;

namespace Sage.Accounting.POP
{
	public partial class POPOrderReturn
	{
		public bool IsComplete { get => Get<bool>("IsComplete"); set => Set("IsComplete", value); }
		public Sage.Accounting.Details.Lines Lines => Children<Sage.Accounting.Details.Lines>();
		public Sage.Accounting.Details.DocumentType DocumentType { get => Owned<Sage.Accounting.Details.DocumentType>("DocumentType"); set => SetOwned("DocumentType", value); }
		public string DocumentNo { get => Get<string>("DocumentNo"); set => Set("DocumentNo", value); }
		public bool HasDirectDeliveryLines { get => Get<bool>("HasDirectDeliveryLines"); set => Set("HasDirectDeliveryLines", value); }
		public DateTime DocumentDate { get => Get<DateTime>("DocumentDate"); set => Set("DocumentDate", value); }
		public Sage.Accounting.PurchaseLedger.Supplier Supplier { get => GetRef<Sage.Accounting.PurchaseLedger.Supplier>(TableOf(typeof(Sage.Accounting.PurchaseLedger.Supplier)) + "ID"); set => SetRef(TableOf(typeof(Sage.Accounting.PurchaseLedger.Supplier)) + "ID", value); }
		public decimal TotalGrossValue { get => Get<decimal>("TotalGrossValue"); set => Set("TotalGrossValue", value); }
		public Sage.Accounting.OrderProcessing.DocumentStatusEnum DocumentStatus { get => Get<Sage.Accounting.OrderProcessing.DocumentStatusEnum>("DocumentStatus"); set => Set("DocumentStatus", value); }
		public Sage.Accounting.POP.POPLedger POPLedger { get => GetRef<Sage.Accounting.POP.POPLedger>(TableOf(typeof(Sage.Accounting.POP.POPLedger)) + "ID"); set => SetRef(TableOf(typeof(Sage.Accounting.POP.POPLedger)) + "ID", value); }
		public Sage.Accounting.Stock.Warehouse Warehouse { get => GetRef<Sage.Accounting.Stock.Warehouse>(TableOf(typeof(Sage.Accounting.Stock.Warehouse)) + "ID"); set => SetRef(TableOf(typeof(Sage.Accounting.Stock.Warehouse)) + "ID", value); }
		public decimal ExchangeRate { get => Get<decimal>("ExchangeRate"); set => Set("ExchangeRate", value); }
		public DateTime RequestedDeliveryDate { get; set; }
		public string SupplierDocumentNo { get => Get<string>("SupplierDocumentNo"); set => Set("SupplierDocumentNo", value); }
		public Sage.Accounting.Details.POPDocDelAddress POPDocDelAddress { get => Owned<Sage.Accounting.Details.POPDocDelAddress>("POPDocDelAddress"); set => SetOwned("POPDocDelAddress", value); }
		public bool IsCreditLimitExceeded { get => Get<bool>("IsCreditLimitExceeded"); set => Set("IsCreditLimitExceeded", value); }
		public decimal SettlementDiscPercent { get => Get<decimal>("SettlementDiscPercent"); set => Set("SettlementDiscPercent", value); }
		public decimal SettlementDiscountDays { get => Get<decimal>("SettlementDiscountDays"); set => Set("SettlementDiscountDays", value); }
		public Sage.Accounting.PriceBook.DiscountOrSurchargeTypeEnum DiscountOrSurchargeType { get => Get<Sage.Accounting.PriceBook.DiscountOrSurchargeTypeEnum>("DiscountOrSurchargeType"); set => Set("DiscountOrSurchargeType", value); }
		public decimal DocumentDiscountPercentValue { get => Get<decimal>("DocumentDiscountPercentValue"); set => Set("DocumentDiscountPercentValue", value); }
		public decimal SubtotalGoodsValue { get => Get<decimal>("SubtotalGoodsValue"); set => Set("SubtotalGoodsValue", value); }
		public string DocumentCreatedBy { get => Get<string>("DocumentCreatedBy"); set => Set("DocumentCreatedBy", value); }
		public bool IsNewOrder { get => Get<bool>("IsNewOrder"); set => Set("IsNewOrder", value); }
		public void UnlockChildren() { }
		public DbKey WarehouseDbKey { get => Get<DbKey>("WarehouseDbKey"); set => Set("WarehouseDbKey", value); }
	}

	public partial class POPStandardItemLine
	{
		public Sage.Accounting.POP.RequestedDeliveryDates RequestedDeliveryDates => Children<Sage.Accounting.POP.RequestedDeliveryDates>();
		public decimal LineQuantity { get => Get<decimal>("LineQuantity"); set => Set("LineQuantity", value); }
		public DateTime RequestedDeliveryDate { get => Get<DateTime>("RequestedDeliveryDate"); set => Set("RequestedDeliveryDate", value); }
		public void Post() => Update();
		/// <summary>The line's stock item; setting it gives the line the item's code and the company's "Standard item" line type.</summary>
		public Sage.Accounting.Stock.StockItem Item { get => GetRef<Sage.Accounting.Stock.StockItem>("ItemID"); set { SetRef("ItemID", value); Set("ItemCode", value?.Code); SetRef("LineTypeID", FetchBy<Sage.Accounting.Details.LineType>("Standard item")); } }
		public Sage.Accounting.Stock.WarehouseItem WarehouseItem { get => GetRef<Sage.Accounting.Stock.WarehouseItem>(TableOf(typeof(Sage.Accounting.Stock.WarehouseItem)) + "ID"); set => SetRef(TableOf(typeof(Sage.Accounting.Stock.WarehouseItem)) + "ID", value); }
		public string SpareText1 { get => Get<string>("SpareText1"); set => Set("SpareText1", value); }
		public string ItemDescription { get => Get<string>("ItemDescription"); set => Set("ItemDescription", value); }
		public bool UseDescription { get => Get<bool>("UseDescription"); set => Set("UseDescription", value); }
		public bool UnitBuyingPriceOverriden { get => Get<bool>("UnitBuyingPriceOverriden"); set => Set("UnitBuyingPriceOverriden", value); }
		public decimal UnitBuyingPrice { get => Get<decimal>("UnitBuyingPrice"); set => Set("UnitBuyingPrice", value); }
		public decimal UnitDiscountValue { get => Get<decimal>("UnitDiscountValue"); set => Set("UnitDiscountValue", value); }
		public decimal UnitDiscountPercent { get => Get<decimal>("UnitDiscountPercent"); set => Set("UnitDiscountPercent", value); }
		public Sage.Accounting.POP.POPOrderReturn POPOrderReturn { get => GetRef<Sage.Accounting.POP.POPOrderReturn>(TableOf(typeof(Sage.Accounting.POP.POPOrderReturn)) + "ID"); set => SetRef(TableOf(typeof(Sage.Accounting.POP.POPOrderReturn)) + "ID", value); }
		public bool DeliveryDirectFromSupplier { get => Get<bool>("DeliveryDirectFromSupplier"); set => Set("DeliveryDirectFromSupplier", value); }
		public Sage.Accounting.Details.DirectDeliveryAddress DirectDeliveryAddress { get => Owned<Sage.Accounting.Details.DirectDeliveryAddress>("DirectDeliveryAddress"); set => SetOwned("DirectDeliveryAddress", value); }
		public Sage.Accounting.TaxModule.TaxCode TaxCode { get => GetRef<Sage.Accounting.TaxModule.TaxCode>(TableOf(typeof(Sage.Accounting.TaxModule.TaxCode)) + "ID"); set => SetRef(TableOf(typeof(Sage.Accounting.TaxModule.TaxCode)) + "ID", value); }
		public Sage.Accounting.Stock.StockItemUnit BuyingUnit { get => GetRef<Sage.Accounting.Stock.StockItemUnit>("BuyingUnitID"); set => SetRef("BuyingUnitID", value); }
		public Sage.Accounting.Stock.StockItemUnit PricingUnit { get => GetRef<Sage.Accounting.Stock.StockItemUnit>("PricingUnitID"); set => SetRef("PricingUnitID", value); }
		public string NominalAccountRef { get => Get<string>("NominalAccountRef"); set => Set("NominalAccountRef", value); }
		public string NominalCostCentre { get => Get<string>("NominalCostCentre"); set => Set("NominalCostCentre", value); }
		public string NominalDepartment { get => Get<string>("NominalDepartment"); set => Set("NominalDepartment", value); }
	}

	public partial class POPFreeTextLine
	{
		public Sage.Accounting.POP.RequestedDeliveryDates RequestedDeliveryDates => Children<Sage.Accounting.POP.RequestedDeliveryDates>();
		public decimal LineQuantity { get => Get<decimal>("LineQuantity"); set => Set("LineQuantity", value); }
		public DateTime RequestedDeliveryDate { get => Get<DateTime>("RequestedDeliveryDate"); set => Set("RequestedDeliveryDate", value); }
		public void Post() => Update();
		public string ItemDescription { get => Get<string>("ItemDescription"); set => Set("ItemDescription", value); }
		public string SpareText1 { get => Get<string>("SpareText1"); set => Set("SpareText1", value); }
		public Sage.Accounting.POP.POPConfirmationIntentEnum ConfirmationIntentType { get => Get<Sage.Accounting.POP.POPConfirmationIntentEnum>("ConfirmationIntentType"); set => Set("ConfirmationIntentType", value); }
		public decimal UnitBuyingPrice { get => Get<decimal>("UnitBuyingPrice"); set => Set("UnitBuyingPrice", value); }
		public Sage.Accounting.TaxModule.TaxCode TaxCode { get => GetRef<Sage.Accounting.TaxModule.TaxCode>(TableOf(typeof(Sage.Accounting.TaxModule.TaxCode)) + "ID"); set => SetRef(TableOf(typeof(Sage.Accounting.TaxModule.TaxCode)) + "ID", value); }
		public decimal UnitDiscountValue { get => Get<decimal>("UnitDiscountValue"); set => Set("UnitDiscountValue", value); }
		public decimal UnitDiscountPercent { get => Get<decimal>("UnitDiscountPercent"); set => Set("UnitDiscountPercent", value); }
		public string NominalDepartment { get => Get<string>("NominalDepartment"); set => Set("NominalDepartment", value); }
		public string NominalAccountRef { get => Get<string>("NominalAccountRef"); set => Set("NominalAccountRef", value); }
		public string NominalCostCentre { get => Get<string>("NominalCostCentre"); set => Set("NominalCostCentre", value); }
	}

	public partial class POPAmendReceiptReturnAdjustment
	{
		public bool DoGoodsReceived { get; set; }
		public bool DoConfirmOnReceipt { get; set; }
		public object SingleOrderReturnNo { get; set; }
		public void PopulateReceiptReturnItems() { }
		public Sage.Accounting.Common.LockingCoordinator LockingCoordinator { get; set; }
		public Sage.Accounting.POP.POPAmendReceiptReturnItems ReceiptReturnLineItems { get; set; }
		public void Post() { }
		public void DiscardChanges() { }
		public void Dispose() { }
	}

	public partial class POPAmendReceiptReturnItem
	{
		public Sage.Accounting.Stock.StockItemTypeEnum StockItemType { get => Get<Sage.Accounting.Stock.StockItemTypeEnum>("StockItemType"); set => Set("StockItemType", value); }
		public void DiscardChanges() { }
		public void Dispose() { }
		public Sage.Accounting.Stock.TraceableAdjustment TraceableAdjustment { get; set; }
		public long POPOrderReturnLineID { get => Get<long>("POPOrderReturnLineID"); set => Set("POPOrderReturnLineID", value); }
		public string ItemCode { get => Get<string>("ItemCode"); set => Set("ItemCode", value); }
		public Sage.Accounting.POP.POPTradeLine POPTradeLine { get => GetRef<Sage.Accounting.POP.POPTradeLine>(TableOf(typeof(Sage.Accounting.POP.POPTradeLine)) + "ID"); set => SetRef(TableOf(typeof(Sage.Accounting.POP.POPTradeLine)) + "ID", value); }
		public decimal LineUnitQuantity { get => Get<decimal>("LineUnitQuantity"); set => Set("LineUnitQuantity", value); }
	}

	public partial class POPReceiptReturnAdjustment
	{
		public DbKey OrderReturnDbKey { get; set; }
		public DateTime AdjustmentDate { get; set; }
		public string SupplierGRNNo { get; set; }
		public string AdjustmentNarrative { get; set; }
		public Sage.Accounting.Common.LockingCoordinator LockingCoordinator { get; set; } = new Sage.Accounting.Common.LockingCoordinator();
		public Sage.Accounting.POP.POPReceiptReturnItems ReceiptReturnItems { get; set; }
		public void Dispose() { }
		public Sage.Accounting.Details.GRN GRN { get; set; }
		public bool DoGoodsReceived { get; set; }
		public bool DoConfirmOnReceipt { get; set; }
		public bool ShowDirectDeliveryLines { get; set; }
		public Sage.Accounting.PurchaseLedger.Supplier Supplier { get; set; }
		public Sage.ObjectStore.IProgressManager PostAsync() { throw new NotSupportedException("POPReceiptReturnAdjustment.PostAsync"); }
	}

	public partial class POPReceiptReturnItem
	{
		public string ItemCode { get => Get<string>("ItemCode"); set => Set("ItemCode", value); }
		public Sage.Accounting.Stock.BinItem BinItem { get => GetRef<Sage.Accounting.Stock.BinItem>(TableOf(typeof(Sage.Accounting.Stock.BinItem)) + "ID"); set => SetRef(TableOf(typeof(Sage.Accounting.Stock.BinItem)) + "ID", value); }
		public Sage.Accounting.Stock.StockItemTypeEnum StockItemType { get => Get<Sage.Accounting.Stock.StockItemTypeEnum>("StockItemType"); set => Set("StockItemType", value); }
		public void DiscardChanges() { }
		public void Dispose() { }
		public Sage.Accounting.Stock.TraceableAdjustment TraceableAdjustment { get; set; }
		public long POPOrderReturnLineID { get => Get<long>("POPOrderReturnLineID"); set => Set("POPOrderReturnLineID", value); }
		public Sage.Accounting.POP.POPTradeLine POPTradeLine { get => GetRef<Sage.Accounting.POP.POPTradeLine>(TableOf(typeof(Sage.Accounting.POP.POPTradeLine)) + "ID"); set => SetRef(TableOf(typeof(Sage.Accounting.POP.POPTradeLine)) + "ID", value); }
		public decimal LineUnitOutstandingQuantity { get => Get<decimal>("LineUnitOutstandingQuantity"); set => Set("LineUnitOutstandingQuantity", value); }
		public decimal LineUnitQuantity { get => Get<decimal>("LineUnitQuantity"); set => Set("LineUnitQuantity", value); }
		public Sage.Accounting.POP.POPOrderReturn POPOrderReturn { get => GetRef<Sage.Accounting.POP.POPOrderReturn>(TableOf(typeof(Sage.Accounting.POP.POPOrderReturn)) + "ID"); set => SetRef(TableOf(typeof(Sage.Accounting.POP.POPOrderReturn)) + "ID", value); }
		public long POPOrderReturnID { get => Get<long>("POPOrderReturnID"); set => Set("POPOrderReturnID", value); }
		public int OrderReturnNo { get => Get<int>("OrderReturnNo"); set => Set("OrderReturnNo", value); }
		public DateTime DocumentDate { get => Get<DateTime>("DocumentDate"); set => Set("DocumentDate", value); }
		public int AccountNumber { get => Get<int>("AccountNumber"); set => Set("AccountNumber", value); }
		public string AccountName { get => Get<string>("AccountName"); set => Set("AccountName", value); }
		public decimal DocumentValue { get => Get<decimal>("DocumentValue"); set => Set("DocumentValue", value); }
		public decimal StockUnitQuantity { get => Get<decimal>("StockUnitQuantity"); set => Set("StockUnitQuantity", value); }
		public decimal StockUnitOutstandingQuantity { get => Get<decimal>("StockUnitOutstandingQuantity"); set => Set("StockUnitOutstandingQuantity", value); }
	}

	public partial class POPMatchInvCredCoordinator
	{
		public bool MatchInvoices { get; set; }
		public Sage.Accounting.PurchaseLedger.Supplier Supplier { get; set; }
		public DateTime InvoiceCreditDate { get; set; }
		public string InvoiceCreditNo { get; set; }
		public Sage.Accounting.POP.POPInvCredItems InvCredItems { get; set; }
		public Sage.Accounting.POP.POPLedger POPLedger { get; set; }
	}

	public partial class POPInvCredItem
	{
		public Sage.Accounting.POP.POPOrderReturnLine POPOrderReturnLine { get => GetRef<Sage.Accounting.POP.POPOrderReturnLine>(TableOf(typeof(Sage.Accounting.POP.POPOrderReturnLine)) + "ID"); set => SetRef(TableOf(typeof(Sage.Accounting.POP.POPOrderReturnLine)) + "ID", value); }
		public bool IsSelected { get => Get<bool>("IsSelected"); set => Set("IsSelected", value); }
		public decimal LineUnitQuantity { get => Get<decimal>("LineUnitQuantity"); set => Set("LineUnitQuantity", value); }
	}

	public partial class POPMatchInvCredGRNLine
	{
		public DbKey POPReceiptReturnLineID { get => Get<DbKey>("POPReceiptReturnLineID"); set => Set("POPReceiptReturnLineID", value); }
		public bool IsSelected { get => Get<bool>("IsSelected"); set => Set("IsSelected", value); }
		public decimal LineUnitQuantity { get => Get<decimal>("LineUnitQuantity"); set => Set("LineUnitQuantity", value); }
	}

	public partial class POPLedger
	{
		public Sage.Accounting.SOP.SOPSetting Setting { get => GetRef<Sage.Accounting.SOP.SOPSetting>("SettingID") ?? PersistentObject.Single<Sage.Accounting.SOP.SOPSetting>(); set => SetRef("SettingID", value); }
	}

	public partial class RequestedDeliveryDates
	{
		/// <summary>Removes the line's delivery dates.</summary>
		public void Clear()
		{
			foreach (RequestedDeliveryDate date in this.ToList())
			{
				date.Delete();
				RemoveItem(date);
			}
		}
	}

	public partial class RequestedDeliveryDate
	{
		public DateTime DeliveryDate { get => Get<DateTime>("DeliveryDate"); set => Set("DeliveryDate", value); }
		public decimal Quantity { get => Get<decimal>("Quantity"); set => Set("Quantity", value); }
	}

	public partial class POPAdditionalChargeLine
	{
		public Sage.Accounting.POP.POPOrderReturn POPOrderReturn { get => GetRef<Sage.Accounting.POP.POPOrderReturn>(TableOf(typeof(Sage.Accounting.POP.POPOrderReturn)) + "ID"); set => SetRef(TableOf(typeof(Sage.Accounting.POP.POPOrderReturn)) + "ID", value); }
		public Sage.Accounting.POP.POPAdditionalCharge StoredCharge { get => GetRef<Sage.Accounting.POP.POPAdditionalCharge>("StoredChargeID"); set => SetRef("StoredChargeID", value); }
		public decimal ChargeValue { get => Get<decimal>("ChargeValue"); set => Set("ChargeValue", value); }
		public string ItemDescription { get => Get<string>("ItemDescription"); set => Set("ItemDescription", value); }
		public string NominalDepartment { get => Get<string>("NominalDepartment"); set => Set("NominalDepartment", value); }
		public string NominalAccountRef { get => Get<string>("NominalAccountRef"); set => Set("NominalAccountRef", value); }
		public string NominalCostCentre { get => Get<string>("NominalCostCentre"); set => Set("NominalCostCentre", value); }
		public Sage.Accounting.NominalLedger.NominalSpecification NominalSpecification { get => GetRef<Sage.Accounting.NominalLedger.NominalSpecification>(TableOf(typeof(Sage.Accounting.NominalLedger.NominalSpecification)) + "ID"); set => SetRef(TableOf(typeof(Sage.Accounting.NominalLedger.NominalSpecification)) + "ID", value); }
		public string ItemCode { get => Get<string>("ItemCode"); set => Set("ItemCode", value); }
		public Sage.Accounting.TaxModule.TaxCode TaxCode { get => GetRef<Sage.Accounting.TaxModule.TaxCode>(TableOf(typeof(Sage.Accounting.TaxModule.TaxCode)) + "ID"); set => SetRef(TableOf(typeof(Sage.Accounting.TaxModule.TaxCode)) + "ID", value); }
		public decimal LineQuantity { get => Get<decimal>("LineQuantity"); set => Set("LineQuantity", value); }
		public decimal LineTaxValue { get => Get<decimal>("LineTaxValue"); set => Set("LineTaxValue", value); }
	}

	public partial class POPAdditionalCharge
	{
		public string Code { get => Get<string>("Code"); set => Set("Code", value); }
	}

	public partial class POPCommentLine
	{
		public Sage.Accounting.POP.POPOrderReturn POPOrderReturn { get => GetRef<Sage.Accounting.POP.POPOrderReturn>(TableOf(typeof(Sage.Accounting.POP.POPOrderReturn)) + "ID"); set => SetRef(TableOf(typeof(Sage.Accounting.POP.POPOrderReturn)) + "ID", value); }
		public string ItemDescription { get => Get<string>("ItemDescription"); set => Set("ItemDescription", value); }
		public bool ShowOnSupplierDocs { get => Get<bool>("ShowOnSupplierDocs"); set => Set("ShowOnSupplierDocs", value); }
	}

	public partial class POPTradeLine
	{
		public decimal UnitBuyingPrice { get => Get<decimal>("UnitBuyingPrice"); set => Set("UnitBuyingPrice", value); }
		public decimal UnitDiscountValue { get => Get<decimal>("UnitDiscountValue"); set => Set("UnitDiscountValue", value); }
		public decimal UnitDiscountPercent { get => Get<decimal>("UnitDiscountPercent"); set => Set("UnitDiscountPercent", value); }
	}

}

namespace Sage.Accounting.POP
{
	public partial class POPReceiptReturn
	{
		public string DocumentNo { get => Get<string>("DocumentNo"); set => Set("DocumentNo", value); }
	}

	public partial class POPTradeLine
	{
		public int PrintSequenceNumber { get => Get<int>("PrintSequenceNumber"); set => Set("PrintSequenceNumber", value); }
	}

}

namespace Sage.Accounting.POP
{
	public partial class POPAmendReceiptReturnItem
	{
		public Sage.Accounting.Details.GRN GRN { get => Owned<Sage.Accounting.Details.GRN>("GRN"); set => SetOwned("GRN", value); }
	}

}

namespace Sage.Accounting.POP
{
	public partial class POPAmendReceiptReturnItem
	{
	}

}

namespace Sage.Accounting.POP
{
	public partial class POPLedgerFactory
	{
		public Sage.Accounting.POP.POPLedger Fetch() { return PersistentObject.Single<Sage.Accounting.POP.POPLedger>(); }
	}

	public partial class POPOrderLineCoordinatorFactory
	{
		public POPOrderLineCoordinator CreateNew(System.Collections.IList lines) => new POPOrderLineCoordinator(lines);
	}

}

namespace Sage.Accounting.POP
{
	public partial class POPLedgerFactory
	{
	}

	public partial class POPOrderLineCoordinatorFactory
	{
	}

}

namespace Sage.Accounting.POP
{
	public partial class POPLedgerFactory
	{
	}

	public partial class POPOrderLineCoordinatorFactory
	{
	}

}
