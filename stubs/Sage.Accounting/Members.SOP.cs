// Stand-in for the Sage 200 SDK (Sage.Accounting): the members of Sage.Accounting.SOP the Sage 200 parts call.
using System;
using System.Collections.Generic;
using Sage.Common.Data;
using Sage.ObjectStore;

namespace Sage.Accounting.SOP
{
	public partial class SOPOrderReturn
	{
		public static Sage.Accounting.Details.PrintAdditionalChargeInvoiceCreditEnum PrintAdditionalChargeInvoiceCreditEnum { get; set; }
	}

	public partial class SOPOrder
	{
		public string DocumentNo { get => Get<string>("DocumentNo"); set => Set("DocumentNo", value); }
		public string CustomerDocumentNo { get => Get<string>("CustomerDocumentNo"); set => Set("CustomerDocumentNo", value); }
		public DateTime DocumentDate { get => Get<DateTime>("DocumentDate"); set => Set("DocumentDate", value); }
		public Sage.Accounting.SOP.SOPLedger SOPLedger { get => GetRef<Sage.Accounting.SOP.SOPLedger>(TableOf(typeof(Sage.Accounting.SOP.SOPLedger)) + "ID"); set => SetRef(TableOf(typeof(Sage.Accounting.SOP.SOPLedger)) + "ID", value); }
		public Sage.Accounting.Common.DocumentPrintStatusEnum DocumentPrintStatus { get => Get<Sage.Accounting.Common.DocumentPrintStatusEnum>("DocumentPrintStatus"); set => Set("DocumentPrintStatus", value); }
		public DateTime PromisedDeliveryDate { get => Get<DateTime>("PromisedDeliveryDate"); set => Set("PromisedDeliveryDate", value); }
		public DateTime RequestedDeliveryDate { get; set; }
		public Sage.Accounting.SalesLedger.Customer Customer { get => GetRef<Sage.Accounting.SalesLedger.Customer>("SLCustomerAccountID"); set => SetRef("SLCustomerAccountID", value); }
		public Sage.Accounting.SOP.SOPPaymentMethod PaymentMethod { get => GetRef<Sage.Accounting.SOP.SOPPaymentMethod>(TableOf(typeof(Sage.Accounting.SOP.SOPPaymentMethod)) + "ID"); set => SetRef(TableOf(typeof(Sage.Accounting.SOP.SOPPaymentMethod)) + "ID", value); }
		public string PaymentReference { get => Get<string>("PaymentReference"); set => Set("PaymentReference", value); }
		public Sage.Accounting.SOP.SOPOrderPaymentTypeEnum PaymentType { get => Get<Sage.Accounting.SOP.SOPOrderPaymentTypeEnum>("PaymentType"); set => Set("PaymentType", value); }
		public decimal TotalGrossValue { get => Get<decimal>("TotalGrossValue"); set => Set("TotalGrossValue", value); }
		public decimal PaymentValue { get => Get<decimal>("PaymentValue"); set => Set("PaymentValue", value); }
		public bool PaymentWithOrder { get => Get<bool>("PaymentWithOrder"); set => Set("PaymentWithOrder", value); }
		public bool InvoicePaymentImmediately { get => Get<bool>("InvoicePaymentImmediately"); set => Set("InvoicePaymentImmediately", value); }
	}

	public partial class SOPAllocationAdjustmentLine
	{
		public decimal OutstandingQuantity { get => Get<decimal>("OutstandingQuantity"); set => Set("OutstandingQuantity", value); }
		public decimal Quantity { get => Get<decimal>("Quantity"); set => Set("Quantity", value); }
		public void Dispose() { }
		public Sage.Accounting.Stock.TraceableAdjustment TraceableAdjustment { get; set; }
		public long StandardItemLineID { get => Get<long>("StandardItemLineID"); set => Set("StandardItemLineID", value); }
		public string ItemCode { get => Get<string>("ItemCode"); set => Set("ItemCode", value); }
		public Sage.Accounting.SOP.SOPStandardItemLine StandardItemLine { get => Owned<Sage.Accounting.SOP.SOPStandardItemLine>("StandardItemLine"); set => SetOwned("StandardItemLine", value); }
		public Sage.Accounting.Common.BackToBackStatusEnum BackToBackStatus { get => Get<Sage.Accounting.Common.BackToBackStatusEnum>("BackToBackStatus"); set => Set("BackToBackStatus", value); }
	}

	public partial class SOPAmendDespatchAdjustment
	{
		public bool DoConfirmationOnly { get; set; }
		public object SingleOrderNumber { get; set; }
		public void PopulateDespatchItems() { }
		public Sage.Accounting.Common.LockingCoordinator LockingCoordinator { get; set; }
		public List<SOPAmendDespatchOrderLineItem> DespatchOrderLineItems { get; } = new List<SOPAmendDespatchOrderLineItem>();
	}

	public partial class SOPAmendDespatchOrderLineItem
	{
		public List<SOPAmendDespatchItem> DespatchItems { get; } = new List<SOPAmendDespatchItem>();
	}

	public partial class SOPAmendDespatchItem
	{
		public void Post() { }
		public void DiscardChanges() { }
		public decimal Quantity { get => Get<decimal>("Quantity"); set => Set("Quantity", value); }
	}

	public partial class SOPAllocationAdjustment
	{
		public object OrderNumberFrom { get; set; }
		public object OrderNumberTo { get; set; }
		public Sage.Accounting.Common.LockingCoordinator LockingCoordinator { get; set; } = new Sage.Accounting.Common.LockingCoordinator();
		public List<AllocationManualLine> ManualLines { get; } = new List<AllocationManualLine>();
		public void Dispose() { }
		public SOPAllocationViews OrderList { get; } = new SOPAllocationViews();
	}

	public partial class SOPAmendReceiptAdjustment
	{
		public bool DoConfirmationOnly { get; set; }
		public object SingleReturnNumber { get; set; }
		public void PopulateReceiptItems() { }
		public Sage.Accounting.Common.LockingCoordinator LockingCoordinator { get; set; }
		public List<SOPAmendReceiptOrderLineItem> ReceiptReturnLineItems { get; } = new List<SOPAmendReceiptOrderLineItem>();
	}

	public partial class SOPAmendReceiptOrderLineItem
	{
		public List<SOPAmendReceiptItem> ReceiptItems { get; } = new List<SOPAmendReceiptItem>();
	}

	public partial class SOPAmendReceiptItem
	{
		public void Post() { }
		public void DiscardChanges() { }
		public decimal Quantity { get => Get<decimal>("Quantity"); set => Set("Quantity", value); }
	}

	public partial class SOPDespatchReceiptAdjustment
	{
		public object OrderReturnNoFrom { get; set; }
		public object OrderReturnNoTo { get; set; }
		public void PopulateDespatchReceipts() { }
		public Sage.Accounting.Common.LockingCoordinator LockingCoordinator { get; set; }
		public Sage.Accounting.SOP.SOPDespatchReceiptItems DespatchReceiptItems { get; set; }
		public void Post() { }
		public void DiscardChanges() { }
		public void Dispose() { }
		public bool DoDespatches { get; set; }
		public bool DoConfirmationOnly { get; set; }
	}

	public partial class SOPDespatchReceiptItem
	{
		public decimal Quantity { get => Get<decimal>("Quantity"); set => Set("Quantity", value); }
		public void DiscardChanges() { }
		public void Dispose() { }
		public Sage.Accounting.Stock.TraceableAdjustment TraceableAdjustment { get; set; }
		public DbKey SOPOrderReturnLineDbKey { get => Get<DbKey>("SOPOrderReturnLineDbKey"); set => Set("SOPOrderReturnLineDbKey", value); }
		public string ItemCode { get => Get<string>("ItemCode"); set => Set("ItemCode", value); }
		public Sage.Accounting.SOP.SOPTradeLine SOPTradeLine { get => GetRef<Sage.Accounting.SOP.SOPTradeLine>(TableOf(typeof(Sage.Accounting.SOP.SOPTradeLine)) + "ID"); set => SetRef(TableOf(typeof(Sage.Accounting.SOP.SOPTradeLine)) + "ID", value); }
		public decimal QuantityValidToDespatch { get => Get<decimal>("QuantityValidToDespatch"); set => Set("QuantityValidToDespatch", value); }
		public Sage.Accounting.Common.BackToBackStatusEnum BackToBackStatus { get => Get<Sage.Accounting.Common.BackToBackStatusEnum>("BackToBackStatus"); set => Set("BackToBackStatus", value); }
		public Sage.Accounting.SOP.SOPStandardItemLine StandardItemLine { get => Owned<Sage.Accounting.SOP.SOPStandardItemLine>("StandardItemLine"); set => SetOwned("StandardItemLine", value); }
		public decimal AvailableForDespatch { get => Get<decimal>("AvailableForDespatch"); set => Set("AvailableForDespatch", value); }
		public Sage.Accounting.Stock.TraceableTypeEnum TraceableType { get => Get<Sage.Accounting.Stock.TraceableTypeEnum>("TraceableType"); set => Set("TraceableType", value); }
		public decimal AllocatedQuantity { get => Get<decimal>("AllocatedQuantity"); set => Set("AllocatedQuantity", value); }
	}

	public partial class SOPLedger
	{
		public Sage.Accounting.SOP.SOPSetting Setting { get => GetRef<Sage.Accounting.SOP.SOPSetting>("SettingID"); set => SetRef("SettingID", value); }
	}

	public partial class SOPSetting
	{
		public bool PrintPickingLists { get => Get<bool>("PrintPickingLists"); set => Set("PrintPickingLists", value); }
		public bool AutoPrintPickingLists { get => Get<bool>("AutoPrintPickingLists"); set => Set("AutoPrintPickingLists", value); }
		public bool AutoGenOrderReturnNos { get => Get<bool>("AutoGenOrderReturnNos"); set => Set("AutoGenOrderReturnNos", value); }
		public bool AllowCashOrders { get => Get<bool>("AllowCashOrders"); set => Set("AllowCashOrders", value); }
		public Sage.Accounting.Details.CashOrderAccount CashOrderAccount { get => Owned<Sage.Accounting.Details.CashOrderAccount>("CashOrderAccount"); set => SetOwned("CashOrderAccount", value); }
		public bool AmendHeaderAnalysisCodes { get => Get<bool>("AmendHeaderAnalysisCodes"); set => Set("AmendHeaderAnalysisCodes", value); }
		public bool PrintOrderAcknowledges { get => Get<bool>("PrintOrderAcknowledges"); set => Set("PrintOrderAcknowledges", value); }
		public bool RecordCancelledOrdLines { get => Get<bool>("RecordCancelledOrdLines"); set => Set("RecordCancelledOrdLines", value); }
		public bool AmendAnalysisCodes { get => Get<bool>("AmendAnalysisCodes"); set => Set("AmendAnalysisCodes", value); }
		public Sage.Accounting.POP.POPConfirmationIntentEnum DefaultServLabConfirmIntent { get => Get<Sage.Accounting.POP.POPConfirmationIntentEnum>("DefaultServLabConfirmIntent"); set => Set("DefaultServLabConfirmIntent", value); }
		public Sage.Accounting.POP.POPConfirmationIntentEnum DefaultFreeTextConfirmIntent { get => Get<Sage.Accounting.POP.POPConfirmationIntentEnum>("DefaultFreeTextConfirmIntent"); set => Set("DefaultFreeTextConfirmIntent", value); }
	}

	public partial class SOPStandardItemLine
	{
		public Sage.Accounting.Stock.SOPOrderFulfilmentMethodEnum FulfilmentMethod { get => Get<Sage.Accounting.Stock.SOPOrderFulfilmentMethodEnum>("FulfilmentMethod"); set => Set("FulfilmentMethod", value); }
		public Sage.Accounting.Stock.WarehouseItem WarehouseItem { get => GetRef<Sage.Accounting.Stock.WarehouseItem>(TableOf(typeof(Sage.Accounting.Stock.WarehouseItem)) + "ID"); set => SetRef(TableOf(typeof(Sage.Accounting.Stock.WarehouseItem)) + "ID", value); }
		public Sage.Accounting.Stock.StockItemUnit SellingUnit { get => GetRef<Sage.Accounting.Stock.StockItemUnit>("SellingUnitID"); set => SetRef("SellingUnitID", value); }
		public Sage.Accounting.Stock.StockItemUnit PricingUnit { get => GetRef<Sage.Accounting.Stock.StockItemUnit>("PricingUnitID"); set => SetRef("PricingUnitID", value); }
		public bool SaleFromSingleBatch { get => Get<bool>("SaleFromSingleBatch"); set => Set("SaleFromSingleBatch", value); }
		public Sage.Accounting.Details.TraceableAllocationAdjustment TraceableAllocationAdjustment { get => Owned<Sage.Accounting.Details.TraceableAllocationAdjustment>("TraceableAllocationAdjustment"); set => SetOwned("TraceableAllocationAdjustment", value); }
		/// <summary>The line's stock item; setting it gives the line the item's code and the company's "Standard item" line type.</summary>
		public Sage.Accounting.Stock.StockItem Item { get => GetRef<Sage.Accounting.Stock.StockItem>("ItemID"); set { SetRef("ItemID", value); Set("ItemCode", value?.Code); SetRef("LineTypeID", FetchBy<Sage.Accounting.Details.LineType>("Standard item")); } }
		public string PricingUnitDescription { get => Get<string>("PricingUnitDescription"); set => Set("PricingUnitDescription", value); }
		public decimal AllocatedQuantity { get => Get<decimal>("AllocatedQuantity"); set => Set("AllocatedQuantity", value); }
		public decimal LineQuantity { get => Get<decimal>("LineQuantity"); set => Set("LineQuantity", value); }
		public decimal DespatchReceiptQuantity { get => Get<decimal>("DespatchReceiptQuantity"); set => Set("DespatchReceiptQuantity", value); }
		public decimal ToAllocateQuantity { get => Get<decimal>("ToAllocateQuantity"); set => Set("ToAllocateQuantity", value); }
		public string ItemDescription { get => Get<string>("ItemDescription"); set => Set("ItemDescription", value); }
		public bool UseDescription { get => Get<bool>("UseDescription"); set => Set("UseDescription", value); }
		public string SpareText1 { get => Get<string>("SpareText1"); set => Set("SpareText1", value); }
		public decimal SellingUnitWeight { get => Get<decimal>("SellingUnitWeight"); set => Set("SellingUnitWeight", value); }
		public void Post(object arg0) { }
		public Sage.Accounting.Stock.StockItemTypeEnum StockItemType { get => Get<Sage.Accounting.Stock.StockItemTypeEnum>("StockItemType"); set => Set("StockItemType", value); }
		public Sage.Accounting.POP.POPConfirmationIntentEnum ConfirmationIntentType { get => Get<Sage.Accounting.POP.POPConfirmationIntentEnum>("ConfirmationIntentType"); set => Set("ConfirmationIntentType", value); }
	}

	public partial class SOPOrders
	{
	}

	public partial class SOPReturns
	{
	}

	public partial class SOPProformas
	{
	}

	public partial class SOPQuotes
	{
	}

	public partial class SOPPrintOrderAckCoordinator
	{
		public object SingleOrderNumber { get; set; }
		public void Dispose() { }
	}

	public partial class SOPAdditionalCharges
	{
	}

	public partial class SOPProforma
	{
		public Sage.Accounting.SalesLedger.Customer Customer { get => GetRef<Sage.Accounting.SalesLedger.Customer>("SLCustomerAccountID"); set => SetRef("SLCustomerAccountID", value); }
		
		public string DocumentNo { get => Get<string>("DocumentNo"); set => Set("DocumentNo", value); }
		public Sage.Accounting.OrderProcessing.DocumentStatusEnum DocumentStatus { get => Get<Sage.Accounting.OrderProcessing.DocumentStatusEnum>("DocumentStatus"); set => Set("DocumentStatus", value); }
	}

	public partial class SOPPaymentMethods
	{
	}

	public partial class SOPCommentLine
	{
		public Sage.Accounting.SOP.SOPOrderReturn SOPOrderReturn { get => GetRef<Sage.Accounting.SOP.SOPOrderReturn>(TableOf(typeof(Sage.Accounting.SOP.SOPOrderReturn)) + "ID"); set => SetRef(TableOf(typeof(Sage.Accounting.SOP.SOPOrderReturn)) + "ID", value); }
		public string ItemDescription { get => Get<string>("ItemDescription"); set => Set("ItemDescription", value); }
		public void Post() { }
		public bool ShowOnCustomerDocs { get => Get<bool>("ShowOnCustomerDocs"); set => Set("ShowOnCustomerDocs", value); }
		public Sage.Accounting.SOP.SOPShowOnPickingListEnum ShowOnPickingListType { get; set; }
	}

	public partial class SOPPrintPickingListCoordinator
	{
		public void ClearCriteria() { }
		public bool PrintOnlyPrevUnprinted { get; set; }
		public object OrderNumberFrom { get; set; }
		public object OrderNumberTo { get; set; }
		public void PrintPickingLists() { }
		public Sage.Accounting.Details.PickingListItems PickingListItems { get; set; }
		public void UpdatePrintStatus() { }
		public void Dispose() { }
	}

	public partial class SOPPrintInvCredCoordinator
	{
		public bool DoPrintInvoices { get; set; }
		public object OrderNumberFrom { get; set; }
		public object OrderNumberTo { get; set; }
		public Sage.Accounting.Common.DestinationEnum Destination { get; set; }
		public bool ConsolidateDifferingAddresses { get; set; }
		public DateTime InvoiceCreditDate { get; set; }
		public Sage.Accounting.Details.FilteredOrderList FilteredOrderList { get; set; }
		public Sage.Accounting.Common.LockingCoordinator LockingCoordinator { get; set; }
		public SOPInvCredPreparedItems PreparedItems { get; } = new SOPInvCredPreparedItems();
		public void Dispose() { }
	}

	public partial class SOPOrderItem
	{
		public string DocumentNo { get => Get<string>("DocumentNo"); set => Set("DocumentNo", value); }
		public DbKey SOPOrderReturn { get => Get<DbKey>(TableOf(typeof(Sage.Accounting.SOP.SOPOrderReturn)) + "ID"); set => Set(TableOf(typeof(Sage.Accounting.SOP.SOPOrderReturn)) + "ID", value); }
		public DateTime DocumentDate { get => Get<DateTime>("DocumentDate"); set => Set("DocumentDate", value); }
		public string AccountReference { get => Get<string>("AccountReference"); set => Set("AccountReference", value); }
		public string AccountName { get => Get<string>("AccountName"); set => Set("AccountName", value); }
		public decimal DocumentValue { get => Get<decimal>("DocumentValue"); set => Set("DocumentValue", value); }
	}

	public partial class SOPInvCredPreparedItem
	{
		public long SYSDocumentLayoutVersionID { get => Get<long>("SYSDocumentLayoutVersionID"); set => Set("SYSDocumentLayoutVersionID", value); }
		public long InvoiceCreditID { get => Get<long>("InvoiceCreditID"); set => Set("InvoiceCreditID", value); }
	}

	public partial class SOPPostInvCredCoordinator
	{
		public SOPPostInvCredSelectorTypeEnum SelectorType { get; set; }
		public object SingleDocumentNo { get; set; }
		public Sage.Accounting.Common.LockingCoordinator LockingCoordinator { get; set; }
		public Sage.Accounting.Details.InvoiceCreditItems InvoiceCreditItems { get; set; }
		public void Dispose() { }
	}

	public partial class SOPBackToBackCoordinator
	{
		public List<SOPOrder> SOPOrdersForGeneration { get; } = new List<SOPOrder>();
		public void CreateOrderLocks() { }
		public Sage.Accounting.Common.LockingCoordinator LockingCoordinator { get; set; }
		public void GenerateOrders() { }
	}

	public partial class SOPFreeTextLine
	{
		public Sage.Accounting.POP.POPConfirmationIntentEnum ConfirmationIntentType { get => Get<Sage.Accounting.POP.POPConfirmationIntentEnum>("ConfirmationIntentType"); set => Set("ConfirmationIntentType", value); }
		public string ItemDescription { get => Get<string>("ItemDescription"); set => Set("ItemDescription", value); }
		public string SpareText1 { get => Get<string>("SpareText1"); set => Set("SpareText1", value); }
		public decimal LineQuantity { get => Get<decimal>("LineQuantity"); set => Set("LineQuantity", value); }
		public decimal SellingUnitWeight { get => Get<decimal>("SellingUnitWeight"); set => Set("SellingUnitWeight", value); }
		public void Post() { }
	}

	public partial class SOPAdditionalChargeLine
	{
		public Sage.Accounting.SOP.SOPAdditionalCharge StoredCharge { get => GetRef<Sage.Accounting.SOP.SOPAdditionalCharge>("StoredChargeID"); set => SetRef("StoredChargeID", value); }
		public string ItemCode { get => Get<string>("ItemCode"); set => Set("ItemCode", value); }
		public string ItemDescription { get => Get<string>("ItemDescription"); set => Set("ItemDescription", value); }
		public decimal ChargeValue { get => Get<decimal>("ChargeValue"); set => Set("ChargeValue", value); }
		public decimal LineQuantity { get => Get<decimal>("LineQuantity"); set => Set("LineQuantity", value); }
		public Sage.Accounting.TaxModule.TaxCode TaxCode { get => GetRef<Sage.Accounting.TaxModule.TaxCode>(TableOf(typeof(Sage.Accounting.TaxModule.TaxCode)) + "ID"); set => SetRef(TableOf(typeof(Sage.Accounting.TaxModule.TaxCode)) + "ID", value); }
		public decimal LineTaxValue { get => Get<decimal>("LineTaxValue"); set => Set("LineTaxValue", value); }
		public decimal CostPrice { get => Get<decimal>("CostPrice"); set => Set("CostPrice", value); }
		public decimal SellingUnitWeight { get => Get<decimal>("SellingUnitWeight"); set => Set("SellingUnitWeight", value); }
		public void Post() { }
	}

	public partial class SOPTradeLine
	{
		public Sage.Accounting.TaxModule.TaxCode TaxCode { get => GetRef<Sage.Accounting.TaxModule.TaxCode>(TableOf(typeof(Sage.Accounting.TaxModule.TaxCode)) + "ID"); set => SetRef(TableOf(typeof(Sage.Accounting.TaxModule.TaxCode)) + "ID", value); }
		public bool UnitSellPriceOverridden { get => Get<bool>("UnitSellPriceOverridden"); set => Set("UnitSellPriceOverridden", value); }
		public decimal UnitSellingPrice { get => Get<decimal>("UnitSellingPrice"); set => Set("UnitSellingPrice", value); }
		public bool UnitDiscountOverridden { get => Get<bool>("UnitDiscountOverridden"); set => Set("UnitDiscountOverridden", value); }
		public decimal UnitDiscountValue { get => Get<decimal>("UnitDiscountValue"); set => Set("UnitDiscountValue", value); }
		public decimal UnitDiscountPercent { get => Get<decimal>("UnitDiscountPercent"); set => Set("UnitDiscountPercent", value); }
		public decimal CostPrice { get => Get<decimal>("CostPrice"); set => Set("CostPrice", value); }
		public DateTime RequestedDeliveryDate { get; set; }
		public DateTime PromisedDeliveryDate { get => Get<DateTime>("PromisedDeliveryDate"); set => Set("PromisedDeliveryDate", value); }
	}

	public partial class SOPOrderReturnLineCoordinator
	{
		public Sage.Accounting.ProjectCosting.PCProject Project { get; set; }
		public Sage.Accounting.ProjectCosting.PCProjectCostItem RevenueProjectCostItem { get; set; }
		public bool IsLineCostType { get; set; }
		public Sage.Accounting.ProjectCosting.PCProjectCostItem CostProjectCostItem { get; set; }
	}

}

namespace Sage.Accounting.SOP
{
	public partial class SOPTradeLine
	{
		public int PrintSequenceNumber { get; set; }
	}

}

namespace Sage.Accounting.SOP
{
	public partial class SOPSetting
	{
		public bool MatchInvCredToOrdRetOnly { get; set; }
		public bool AllocateIndividualItems { get; set; }
	}

	public partial class SOPDespatchReceiptItem
	{
		public DbKey SOPOrderReturnDbKey { get; set; }
		public int OrderReturnNo { get; set; }
		public DateTime DocumentDate { get; set; }
		public string CustomerReference { get; set; }
		public string CustomerName { get; set; }
		public decimal DocumentValue { get; set; }
	}

}

namespace Sage.Accounting.SOP
{
	public partial class SOPSetting
	{
	}

	public partial class SOPDespatchReceiptItem
	{
	}

}

namespace Sage.Accounting.SOP
{
	public partial class SOPLedgerFactory
	{
		public Sage.Accounting.SOP.SOPLedger Fetch() { return PersistentObject.Single<Sage.Accounting.SOP.SOPLedger>(); }
	}

	public partial class SOPOrderReturnLineCoordinatorFactory
	{
		public Sage.Accounting.SOP.SOPOrderReturnLineCoordinator CreateNew(object arg0) { throw new NotSupportedException("SOPOrderReturnLineCoordinatorFactory.CreateNew"); }
	}

}

namespace Sage.Accounting.SOP
{
	public partial class SOPLedgerFactory
	{
	}

	public partial class SOPOrderReturnLineCoordinatorFactory
	{
	}

}

namespace Sage.Accounting.SOP
{
	public partial class SOPLedgerFactory
	{
	}

	public partial class SOPOrderReturnLineCoordinatorFactory
	{
	}

}

namespace Sage.Accounting.SOP
{
	public partial class SOPAdditionalCharge
	{
		public Sage.Accounting.TaxModule.TaxCode TaxCode { get => GetRef<Sage.Accounting.TaxModule.TaxCode>(TableOf(typeof(Sage.Accounting.TaxModule.TaxCode)) + "ID"); set => SetRef(TableOf(typeof(Sage.Accounting.TaxModule.TaxCode)) + "ID", value); }
	}

}
