// Stand-in for the Sage 200 SDK (Sage.Accounting): types of Sage.Accounting.TradeLedger the Sage 200 parts use.
using System;
using System.Collections.Generic;
using Sage.Common.Data;
using Sage.ObjectStore;

namespace Sage.Accounting.TradeLedger
{
	public partial class AllocationAdjustmentLine : PersistentObject { }

	public partial class Instrument : PersistentObject { }

	public partial class PaymentGroup : PersistentObject { }

	public partial class PostedTradingAccountEntries : PersistentObjectCollection<PostedTradingAccountEntry> { }

	public partial class PostedTradingAccountEntry : TradingAccountEntry { }

	public partial class TradeBankBatch : PersistentObject { }

	public partial class Trader : PersistentObject { }

	public abstract partial class Traders : PersistentObjectCollection<Trader> { }

	public enum TradingAccountEntryTypeEnum { CreditNote, Invoice, PurchasePaymentSalesReceipt, PurchaseReceiptSalesPayment }

	public partial class TradingAllocationAdjustment { }

	public partial class TradingInstrument : Instrument { }

}

namespace Sage.Accounting.TradeLedger
{
	public partial class AllocationManualLine : PersistentObject { }

	public partial class PurchaseAllocationAdjustment : TradingAllocationAdjustment { }

	public partial class PurchaseBankPaymentInstrument : PersistentObject { }

	public partial class PurchaseBankReceiptInstrument : PersistentObject { }

	public partial class SalesAllocationAdjustment : TradingAllocationAdjustment { }

	public partial class SalesBankPaymentInstrument : PersistentObject { }

	public partial class SalesBankReceiptInstrument : PersistentObject { }

	public partial class TradeLedger : PersistentObject { }

	public partial class TradingAccountEntry : PersistentObject { }

	public enum TradingAccountTypeEnum {  }

	public partial class TradingAllocationEntryView : PersistentObject { }

	public partial class TradingAllocationEntryViews : PersistentObjectCollection<TradingAllocationEntryView> { }

	public partial class TradingBankInstrument : TradingSettlementInstrument { }

	public partial class TradingNotificationInstrument : TradingInstrument { }

	public partial class TradingSettlementInstrument : TradingInstrument { }

}

namespace Sage.Accounting.TradeLedger
{
	public partial class PaymentGroupsFactory
	{
		public static PaymentGroupsFactory Factory { get; } = new PaymentGroupsFactory();
	}

	public partial class PostedBankAccountEntriesFactory
	{
		public static PostedBankAccountEntriesFactory Factory { get; } = new PostedBankAccountEntriesFactory();
	}

	public partial class PurchaseAllocationAdjustmentFactory
	{
		public static PurchaseAllocationAdjustmentFactory Factory { get; } = new PurchaseAllocationAdjustmentFactory();
	}

	public partial class SalesAllocationAdjustmentFactory
	{
		public static SalesAllocationAdjustmentFactory Factory { get; } = new SalesAllocationAdjustmentFactory();
	}

}
