// Stand-in for the Sage 200 SDK (Sage.Accounting): types of Sage.Accounting.CashBook the Sage 200 parts use.
using System;
using System.Collections.Generic;
using Sage.Common.Data;
using Sage.ObjectStore;

namespace Sage.Accounting.CashBook
{
	public partial class Bank : PersistentObject { }

	public enum BankEntryTypeEnum { BankPayment, BankReceipt }

	public partial class BankSettlementJournalInstrument : Sage.Accounting.TradeLedger.Instrument { }

}

namespace Sage.Accounting.CashBook
{
	public partial class BankTaxReceiptJournalInstrument : BankSettlementJournalInstrument { }

	public partial class BankTaxPaymentJournalInstrument : BankSettlementJournalInstrument { }

	public partial class BankReceiptJournalInstrument : BankSettlementJournalInstrument { }

	public partial class BankPaymentJournalInstrument : BankSettlementJournalInstrument { }

	public partial class Banks : PersistentObjectCollection<Bank> { }

}

namespace Sage.Accounting.CashBook
{
	public partial class BankPaymentJournalInstrumentFactory
	{
		public static BankPaymentJournalInstrumentFactory Factory { get; } = new BankPaymentJournalInstrumentFactory();
	}

	public partial class BankReceiptJournalInstrumentFactory
	{
		public static BankReceiptJournalInstrumentFactory Factory { get; } = new BankReceiptJournalInstrumentFactory();
	}

	public partial class BankTaxPaymentJournalInstrumentFactory
	{
		public static BankTaxPaymentJournalInstrumentFactory Factory { get; } = new BankTaxPaymentJournalInstrumentFactory();
	}

	public partial class BankTaxReceiptJournalInstrumentFactory
	{
		public static BankTaxReceiptJournalInstrumentFactory Factory { get; } = new BankTaxReceiptJournalInstrumentFactory();
	}

	public partial class BanksFactory
	{
		public static BanksFactory Factory { get; } = new BanksFactory();
	}

}
