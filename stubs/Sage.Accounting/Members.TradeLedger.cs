// Stand-in for the Sage 200 SDK (Sage.Accounting): the members of Sage.Accounting.TradeLedger the Sage 200 parts call.
using System;
using System.Collections.Generic;
using Sage.Common.Data;
using Sage.ObjectStore;

namespace Sage.Accounting.TradeLedger
{
	public partial class Trader
	{
		public Sage.Accounting.TaxModule.TaxCode DefaultTaxCode { get => GetRef<Sage.Accounting.TaxModule.TaxCode>("DefaultTaxCodeID"); set => SetRef("DefaultTaxCodeID", value); }
		public string DefaultNominalAccountNumber { get => Get<string>("DefaultNominalAccountNumber"); set => Set("DefaultNominalAccountNumber", value); }
		public string DefaultNominalCostCentre { get => Get<string>("DefaultNominalCostCentre"); set => Set("DefaultNominalCostCentre", value); }
		public string DefaultNominalDepartment { get => Get<string>("DefaultNominalDepartment"); set => Set("DefaultNominalDepartment", value); }
		public string TaxRegistrationCode { get => Get<string>("TaxRegistrationCode"); set => Set("TaxRegistrationCode", value); }
	}

	public partial class TradingAllocationAdjustment
	{
		public event WarningEventHandler Warnings;
		public Sage.Accounting.TradeLedger.Trader Trader { get; set; }
		public DateTime AllocationDate { get; set; }
		public Sage.Accounting.TradeLedger.TradingAllocationEntryViews DebitEntries { get; set; }
		public Sage.Accounting.TradeLedger.TradingAllocationEntryViews CreditEntries { get; set; }
		public void Automatic() { }
		public bool Validate() => DebitEntries != null && CreditEntries != null;
		public void Allocate() { }
		public Sage.Accounting.Details.TradingAllocationAdjustmentHelper TradingAllocationAdjustmentHelper { get; set; }
		public void GenerateDiscountInstrument() { }
		public void Reset(EnumAllocationResetType type) { }
		public void Dispose() { }
	}

	public partial class PostedTradingAccountEntry
	{
		public decimal DocumentOutstandingValue { get => Get<decimal>("DocumentOutstandingValue"); set => Set("DocumentOutstandingValue", value); }
		public bool IsQueried { get => Get<bool>("IsQueried"); set => Set("IsQueried", value); }
		public decimal AbsoluteDocumentOutstandingValue { get => Get<decimal>("AbsoluteDocumentOutstandingValue"); set => Set("AbsoluteDocumentOutstandingValue", value); }
		public string InstrumentNo { get => Get<string>("TransactionReference"); set => Set("TransactionReference", value); }
		public string SecondReferenceNo { get => Get<string>("SecondReference"); set => Set("SecondReference", value); }
		public long URN { get => Get<long>("UniqueReferenceNumber"); set => Set("UniqueReferenceNumber", value); }
		public Sage.Accounting.SOP.SOPOrderEntryTypeEnum EntryType { get => Get<Sage.Accounting.SOP.SOPOrderEntryTypeEnum>("SYSTraderTranTypeID"); set => Set("SYSTraderTranTypeID", value); }
		public Sage.Accounting.TradeLedger.Trader Trader { get => GetRef<Sage.Accounting.TradeLedger.Trader>(TableOf(typeof(Sage.Accounting.TradeLedger.Trader)) + "ID"); set => SetRef(TableOf(typeof(Sage.Accounting.TradeLedger.Trader)) + "ID", value); }
		public List<AllocationEntry> AllocationEntries { get; } = new List<AllocationEntry>();
		public void UpdateQueryFlagImmediately(object arg0) { }
	}

	public partial class TradingAllocationEntryView
	{
		public decimal AllocateThisTime { get => Get<decimal>("AllocateThisTime"); set => Set("AllocateThisTime", value); }
	}

	public partial class SalesAllocationAdjustment
	{
		public string SalesDebitEntries { get; set; }
		public void ResetDebitAllocationHandler(object arg0) { }
		public string SalesCreditEntries { get; set; }
		public void ResetCreditAllocationHandler(object arg0) { }
	}

	public partial class PurchaseAllocationAdjustment
	{
		public string PurchaseDebitEntries { get; set; }
		public void ResetDebitAllocationHandler(object arg0) { }
		public string PurchaseCreditEntries { get; set; }
		public void ResetCreditAllocationHandler(object arg0) { }
	}

	public partial class TradingInstrument
	{
		public bool SuppressExceedsCreditLimitException { get => Get<bool>("SuppressExceedsCreditLimitException"); set => Set("SuppressExceedsCreditLimitException", value); }
		public bool SuppressInvCredAccountOnHoldException { get => Get<bool>("SuppressInvCredAccountOnHoldException"); set => Set("SuppressInvCredAccountOnHoldException", value); }
		public Sage.Accounting.TradeLedger.Trader Trader { get => GetRef<Sage.Accounting.TradeLedger.Trader>(TableOf(typeof(Sage.Accounting.TradeLedger.Trader)) + "ID"); set => SetRef(TableOf(typeof(Sage.Accounting.TradeLedger.Trader)) + "ID", value); }
		public string InstrumentNo { get => Get<string>("InstrumentNo"); set => Set("InstrumentNo", value); }
		public string SecondReferenceNo { get => Get<string>("SecondReferenceNo"); set => Set("SecondReferenceNo", value); }
		public Sage.Accounting.NominalLedger.NominalAnalysisItems NominalAnalysisItems { get; } = new Sage.Accounting.NominalLedger.NominalAnalysisItems();
		public Sage.Accounting.TaxModule.TaxAnalysisItems TaxAnalysisItems { get; } = new Sage.Accounting.TaxModule.TaxAnalysisItems();
		public decimal NetValue { get => Get<decimal>("NetValue"); set => Set("NetValue", value); }
		public decimal TaxValue { get => Get<decimal>("TaxValue"); set => Set("TaxValue", value); }
		public Sage.Accounting.SystemManager.CurrencyCoordinator CurrencyCoordinator { get; set; }
		public Sage.Accounting.Details.DocumentToBaseCurrencyRate DocumentToBaseCurrencyRate { get => Owned<Sage.Accounting.Details.DocumentToBaseCurrencyRate>("DocumentToBaseCurrencyRate"); set => SetOwned("DocumentToBaseCurrencyRate", value); }
		public decimal DiscountValue { get => Get<decimal>("DiscountValue"); set => Set("DiscountValue", value); }
		public decimal TaxAmountTotal { get => Get<decimal>("TaxAmountTotal"); set => Set("TaxAmountTotal", value); }
		public Sage.Accounting.Common.PostingReference PostingReference { get; set; }
		public void Dispose() { }
	}

	public partial class Instrument
	{
		public DateTime InstrumentDate { get => Get<DateTime>("InstrumentDate"); set => Set("InstrumentDate", value); }
	}

	public partial class TradeBankBatch
	{
		public DateTime BatchDate { get => Get<DateTime>("BatchDate"); set => Set("BatchDate", value); }
		public Sage.Accounting.CashBook.Bank Bank { get => GetRef<Sage.Accounting.CashBook.Bank>(TableOf(typeof(Sage.Accounting.CashBook.Bank)) + "ID"); set => SetRef(TableOf(typeof(Sage.Accounting.CashBook.Bank)) + "ID", value); }
		public string BatchReference { get => Get<string>("BatchReference"); set => Set("BatchReference", value); }
		public string BatchDescription { get => Get<string>("BatchDescription"); set => Set("BatchDescription", value); }
	}

	public partial class PaymentGroup
	{
		public string Code { get => Get<string>("Code"); set => Set("Code", value); }
		public string Description { get => Get<string>("Description"); set => Set("Description", value); }
	}

}

namespace Sage.Accounting.TradeLedger
{
	public partial class Trader
	{
		public Sage.Accounting.Details.TradingAccount TradingAccount => Part<Sage.Accounting.Details.TradingAccount>();
	}

}

namespace Sage.Accounting.TradeLedger
{
	public partial class TradingAllocationEntryView
	{
		public decimal DocumentOutstandingValue { get; set; }
		public string Queried { get; set; }
		public int InstrumentNo { get; set; }
	}

}

namespace Sage.Accounting.TradeLedger
{
	public partial class PostedBankAccountEntriesFactory
	{
		public PostedBankAccountEntries CreateNew() => new PostedBankAccountEntries();
	}

	public partial class PaymentGroupsFactory
	{
	}

	public partial class SalesAllocationAdjustmentFactory
	{
		public Sage.Accounting.TradeLedger.SalesAllocationAdjustment CreateNew() { return new Sage.Accounting.TradeLedger.SalesAllocationAdjustment(); }
	}

	public partial class PurchaseAllocationAdjustmentFactory
	{
		public Sage.Accounting.TradeLedger.PurchaseAllocationAdjustment CreateNew() { return new Sage.Accounting.TradeLedger.PurchaseAllocationAdjustment(); }
	}

}

namespace Sage.Accounting.TradeLedger
{
	public partial class PostedBankAccountEntriesFactory
	{
	}

	public partial class SalesAllocationAdjustmentFactory
	{
	}

	public partial class PurchaseAllocationAdjustmentFactory
	{
	}

	public partial class PaymentGroupsFactory
	{
	}

}

namespace Sage.Accounting.TradeLedger
{
	public partial class PostedBankAccountEntriesFactory
	{
	}

	public partial class SalesAllocationAdjustmentFactory
	{
	}

	public partial class PurchaseAllocationAdjustmentFactory
	{
	}

	public partial class PaymentGroupsFactory
	{
	}

}

namespace Sage.Accounting.TradeLedger
{
	public partial class TradeLedger
	{
		public bool GenerateAccountReference { get => Get<bool>("GenerateAccountReference"); set => Set("GenerateAccountReference", value); }
	}

}
