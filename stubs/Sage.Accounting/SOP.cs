// Stand-in for the Sage 200 SDK (Sage.Accounting): types of Sage.Accounting.SOP the Sage 200 parts use.
using System;
using System.Collections.Generic;
using Sage.Common.Data;
using Sage.ObjectStore;

namespace Sage.Accounting.SOP
{
	[PersistentObject("SLCustomerAccount")]
	public partial class Customer : Sage.Accounting.SalesLedger.Customer { }

	public partial class SOPAllocationAdjustment { }

	public partial class SOPAllocationAdjustmentLine : Sage.Accounting.Common.AllocationAdjustmentLine { }

	public partial class SOPAmendDespatchAdjustment : SOPAmendDespatchReceiptAdjustment { }

	public partial class SOPAmendDespatchItem : SOPAmendDespatchReceiptItem { }

	public partial class SOPAmendDespatchReceiptAdjustment { }

	public partial class SOPAmendDespatchReceiptItem : PersistentObject { }

	public partial class SOPAmendReceiptAdjustment : SOPAmendDespatchReceiptAdjustment { }

	public partial class SOPAmendReceiptItem : SOPAmendDespatchReceiptItem { }

	public partial class SOPDespatchReceiptAdjustment { }

	public partial class SOPDespatchReceiptItem : PersistentObject { }

	public partial class SOPDespatchReceiptItems : PersistentObjectCollection<SOPDespatchReceiptItem> { }

	public enum SOPDocumentTypeEnum { CreditNote, DocTypeReturn, DocTypeSalesOrder, EnumSOPDocumentTypeReturn, EnumSOPDocumentTypeSalesOrder, EnumSOPDocumentTypeSalesProForma, EnumSOPDocumentTypeSalesQuotation, EnumSOPDocumentTypeSalesReturn, GoodsDespatchNote, Invoice, Order, OrderConf, Proforma, Quote, Return, SOP_TYPE_INVOICE = Invoice, SOP_TYPE_ORDER = EnumSOPDocumentTypeSalesOrder, SalesOrder = 17 }

	public partial class SOPLedger : PersistentObject { }

	public partial class SOPOrder : SOPOrderReturn { }

	public partial class SOPOrderReturn : Sage.Accounting.PersistentSOPOrderReturn { }

	public partial class SOPOrderReturnLine : Sage.Accounting.PersistentSOPOrderReturnLine { }

	public partial class SOPOrderReturnLines : PersistentObjectCollection<SOPOrderReturnLine> { }

	public partial class SOPOrderReturns : PersistentObjectCollection<SOPOrderReturn> { }

	public partial class SOPProforma : SOPOrderReturn { }

	public partial class SOPQuote : SOPOrderReturn { }

	public partial class SOPReturn : SOPOrderReturn { }

	public partial class SOPSetting : PersistentObject { }

	public partial class SOPStandardItemLine : SOPTradeLine { }

	public partial class SOPTradeLine : SOPOrderReturnLine { }

}

namespace Sage.Accounting.SOP
{
	public partial class SOPAdditionalChargeLine : SOPOrderReturnLine { }

	public partial class SOPAdditionalCharge : PersistentObject { }

	public partial class SOPAdditionalCharges : PersistentObjectCollection<SOPAdditionalCharge> { }

	public partial class SOPAllocationLine : Sage.Accounting.PersistentSOPAllocationLine { }

	public partial class SOPAmendDespatchOrderLineItem : PersistentObject { }

	public partial class SOPAmendReceiptOrderLineItem : PersistentObject { }

	public partial class SOPBackToBackCoordinator { }

	public partial class SOPCommentLine : SOPOrderReturnLine { }

	public partial class SOPFreeTextLine : SOPTradeLine { }

	public partial class SOPInvCredPreparedItem : PersistentObject { }

	public partial class SOPOrderItem : PersistentObject { }

	public partial class SOPOrderReturnLineCoordinator { }

	public partial class SOPOrders : SOPOrderReturns { }

	public partial class SOPPaymentMethod : PersistentObject { }

	public partial class SOPPaymentMethods : PersistentObjectCollection<SOPPaymentMethod> { }

	public partial class SOPPostInvCredCoordinator { }

	public partial class SOPPrintInvCredCoordinator { }

	public partial class SOPPrintOrderAckCoordinator { }

	public partial class SOPPrintPickingListCoordinator { }

	public partial class SOPProformas : PersistentObjectCollection<SOPProforma> { }

	public partial class SOPQuotes : PersistentObjectCollection<SOPQuote> { }

	public partial class SOPReturns : PersistentObjectCollection<SOPReturn> { }

}

namespace Sage.Accounting.SOP
{
	public partial class SOPLedgerFactory
	{
		public static SOPLedgerFactory Factory { get; } = new SOPLedgerFactory();
	}

	public enum SOPOrderEntryTypeEnum { EnterManually, NotSet }

	public enum SOPOrderPaymentTypeEnum { Full, FullPayment, Partial, PartialPaymentAmount }

	public partial class SOPOrderReturnLineCoordinatorFactory
	{
		public static SOPOrderReturnLineCoordinatorFactory Factory { get; } = new SOPOrderReturnLineCoordinatorFactory();
	}

	public enum SOPPostInvCredSelectorTypeEnum { Credit, DocumentCreditNoteList, Invoice, OrderReturnNo }

	public enum SOPShowOnPickingListEnum { DontShowOnList, No, ShowOnList, Yes }

}
