// Stand-in for the Sage 200 SDK (Sage.Accounting): types of Sage.Accounting.Common the Sage 200 parts use.
using System;
using System.Collections.Generic;
using Sage.Common.Data;
using Sage.ObjectStore;

namespace Sage.Accounting.Common
{
	public partial class AnalysisCode : PersistentObject { }

	public partial class AnalysisCodeCollection : PersistentObject { }

	public partial class AnalysisCodeMapping : PersistentObject { }

	public enum CreateInstrumentTypeEnum { NominalManualJournal, PurchaseBankPayment, PurchaseBankReceipt, PurchaseCreditNote, PurchaseInvoice, SalesBankPayment, SalesBankReceipt, SalesCreditNote, SalesInvoice }

	public partial interface IAnalysisCodedEntity { }

	public enum JournalEntryTypeEnum { ManualJournalEntry }

	public partial class Salutation : PersistentObject { }

	public partial class LockingCoordinator { }

	public partial class AllocationAdjustmentLine : PersistentObject { }
}

namespace Sage.Accounting.Common
{
	public partial class ActiveLock : PersistentObject { }

	public partial class AnalysisCodeValue : PersistentObject { }

	public partial class ConcurrencyLock : PersistentObject { }

	public partial class ConcurrencyLockKey : PersistentObject { }

	public partial class PostingReference { }

	public partial class SalutationFactory
	{
		public static SalutationFactory Factory { get; } = new SalutationFactory();
	}

	public partial class TemporaryDocumentNumberManager : PersistentObject { }

}

namespace Sage.Accounting.Common
{
	public enum ArchiveStatusEnum { Live }

	public enum BackToBackStatusEnum { None, StockItem }

	public enum CostRevenueTypeEnum { Cost, Revenue }

	public enum DestinationEnum { FrontEndApp, Printer }

	public enum DocumentPrintStatusEnum { Ackd, NoneOfTheDocumentPrinted, NotAckd, NotPrinted, prnNotPrinted, prnPrinted }

	public enum OutputModeEnum { Print, RetToFrontEndApp }

	public enum SerialNoAllocatedToWhoEnum { AllocatedElsewhereForSOP, SOP_ORDER_DETAIL_LINE }

	public enum StatementLayoutTypeEnum { Always, AutoPay, Never, None, OnDemand, OnInvoice, Statement, StatementAndAutoPay }

}
