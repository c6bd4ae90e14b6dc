// Stand-in for the Sage 200 SDK (Sage.Accounting): types of Sage.Accounting.POP the Sage 200 parts use.
using System;
using System.Collections.Generic;
using Sage.Common.Data;
using Sage.ObjectStore;

namespace Sage.Accounting.POP
{
	public partial class POPAdditionalChargeLine : POPOrderReturnLine { }

	public partial class POPAmendReceiptReturnAdjustment { }

	public partial class POPAmendReceiptReturnItem : PersistentObject { }

	public partial class POPAmendReceiptReturnItems : PersistentObjectCollection<POPAmendReceiptReturnItem> { }

	public partial class POPCommentLine : POPOrderReturnLine { }

	/// <summary>The two purchase document types, under each name the parts use (the names of one type have its value).</summary>
	public enum POPDocumentTypeEnum { EnumPOPDocumentTypeOrder, EnumPOPDocumentTypeReturn, Order = EnumPOPDocumentTypeOrder, Orders = EnumPOPDocumentTypeOrder, POPDocType_PurchaseOrder = EnumPOPDocumentTypeOrder, POPDocType_Return = EnumPOPDocumentTypeReturn, PurchaseOrder = EnumPOPDocumentTypeOrder, PurchaseOrderReturn = EnumPOPDocumentTypeReturn, Return = EnumPOPDocumentTypeReturn, Returns = EnumPOPDocumentTypeReturn }

	public partial class POPFreeTextLine : POPTradeLine { }

	public partial class POPInvCredItem : PersistentObject { }

	public partial class POPInvCredItems : PersistentObjectCollection<POPInvCredItem> { }

	public partial class POPLedger : PersistentObject { }

	public partial class POPOrderReturn : Sage.Accounting.PersistentPOPOrderReturn { }

	public partial class POPOrderReturnLine : Sage.Accounting.PersistentPOPOrderReturnLine { }

	public partial class POPOrderReturns : PersistentObjectCollection<POPOrderReturn> { }

	public partial class POPReceiptReturnAdjustment { }

	public partial class POPReceiptReturnItem : PersistentObject { }

	public partial class POPReceiptReturnItems : PersistentObjectCollection<POPReceiptReturnItem> { }

	public partial class POPStandardItemLine : POPTradeLine { }

	public partial class POPTradeLine : POPOrderReturnLine { }

	public partial class RequestedDeliveryDates : PersistentObjectCollection<RequestedDeliveryDate> { }

}

namespace Sage.Accounting.POP
{
	public partial class POPAdditionalCharge : PersistentObject { }

	public partial class POPAdditionalCharges : PersistentObjectCollection<POPAdditionalCharge> { }

	public partial class POPDirectDeliveryReceiptAdjustment : POPReceiptReturnAdjustment { }

	public partial class POPMatchInvCredCoordinator { }

	public partial class POPMatchInvCredGRNLine : PersistentObject { }

	public partial class POPOrder : POPOrderReturn { }

	public partial class POPOrders : PersistentObjectCollection<POPOrder> { }

	public partial class POPReceiptReturn : Sage.Accounting.Details.GRN { }

	public partial class POPReceiptReturnLine : Sage.Accounting.PersistentPOPReceiptReturnLine { }

	public partial class POPReceiptReturnLines : PersistentObjectCollection<POPReceiptReturnLine> { }

	public partial class POPReturn : POPOrderReturn { }

	public partial class POPReturns : PersistentObjectCollection<POPReturn> { }

	public partial class RequestedDeliveryDate : PersistentObject { }

}

namespace Sage.Accounting.POP
{
	public enum POPConfirmationIntentEnum { Confirm, ConfirmEvenIfOnCreditStop, DoNotConfirm }

	public enum POPDeliveryAddressTypeEnum { Other }

	public partial class POPLedgerFactory
	{
		public static POPLedgerFactory Factory { get; } = new POPLedgerFactory();
	}

	public partial class POPOrderLineCoordinatorFactory
	{
		public static POPOrderLineCoordinatorFactory Factory { get; } = new POPOrderLineCoordinatorFactory();
	}

}
