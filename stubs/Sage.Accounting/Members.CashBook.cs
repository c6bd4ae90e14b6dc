// Stand-in for the Sage 200 SDK (Sage.Accounting): the members of Sage.Accounting.CashBook the Sage 200 parts call.
using System;
using System.Collections.Generic;
using Sage.Common.Data;
using Sage.ObjectStore;

namespace Sage.Accounting.CashBook
{
	public partial class Banks
	{
	}

	public partial class BankSettlementJournalInstrument
	{
		public string InstrumentNo { get => Get<string>("InstrumentNo"); set => Set("InstrumentNo", value); }
		public string SecondReferenceNo { get => Get<string>("SecondReferenceNo"); set => Set("SecondReferenceNo", value); }
		public string InstrumentItemNarrative { get => Get<string>("InstrumentItemNarrative"); set => Set("InstrumentItemNarrative", value); }
		public Sage.Accounting.CashBook.Bank Bank { get => GetRef<Sage.Accounting.CashBook.Bank>(TableOf(typeof(Sage.Accounting.CashBook.Bank)) + "ID"); set => SetRef(TableOf(typeof(Sage.Accounting.CashBook.Bank)) + "ID", value); }
		public Sage.Accounting.Common.PostingReference PostingReference { get; set; }
		public void Dispose() { }
		public Sage.Accounting.NominalLedger.NominalSettlementJournalInstrumentItems NominalSettlementJournalInstrumentItems { get; } = new Sage.Accounting.NominalLedger.NominalSettlementJournalInstrumentItems();
	}

}

namespace Sage.Accounting.CashBook
{
	public partial class BankTaxReceiptJournalInstrumentFactory
	{
		public Sage.Accounting.CashBook.BankTaxReceiptJournalInstrument CreateNew() { return new Sage.Accounting.CashBook.BankTaxReceiptJournalInstrument(); }
	}

	public partial class BankTaxPaymentJournalInstrumentFactory
	{
		public Sage.Accounting.CashBook.BankTaxPaymentJournalInstrument CreateNew() { return new Sage.Accounting.CashBook.BankTaxPaymentJournalInstrument(); }
	}

	public partial class BankReceiptJournalInstrumentFactory
	{
		public Sage.Accounting.CashBook.BankReceiptJournalInstrument CreateNew() { return new Sage.Accounting.CashBook.BankReceiptJournalInstrument(); }
	}

	public partial class BankPaymentJournalInstrumentFactory
	{
		public Sage.Accounting.CashBook.BankPaymentJournalInstrument CreateNew() { return new Sage.Accounting.CashBook.BankPaymentJournalInstrument(); }
	}

	public partial class BanksFactory
	{
		public Sage.Accounting.CashBook.Banks CreateNew() { return new Sage.Accounting.CashBook.Banks(); }
	}

}

namespace Sage.Accounting.CashBook
{
	public partial class BanksFactory
	{
	}

	public partial class BankTaxReceiptJournalInstrumentFactory
	{
	}

	public partial class BankTaxPaymentJournalInstrumentFactory
	{
	}

	public partial class BankReceiptJournalInstrumentFactory
	{
	}

	public partial class BankPaymentJournalInstrumentFactory
	{
	}

}

namespace Sage.Accounting.CashBook
{
	public partial class BankTaxReceiptJournalInstrumentFactory
	{
	}

	public partial class BankTaxPaymentJournalInstrumentFactory
	{
	}

	public partial class BankReceiptJournalInstrumentFactory
	{
	}

	public partial class BankPaymentJournalInstrumentFactory
	{
	}

	public partial class BanksFactory
	{
	}

}
