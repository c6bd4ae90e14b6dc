// Stand-in for the Sage 200 SDK (Sage.Accounting): the members of Sage.Accounting.NominalLedger the Sage 200 parts call.
using System;
using System.Collections.Generic;
using Sage.Common.Data;
using Sage.ObjectStore;

namespace Sage.Accounting.NominalLedger
{
	public partial class NominalCode
	{
		/// <summary>The code's specification: its account reference, cost centre and department.</summary>
		public Sage.Accounting.NominalLedger.NominalSpecification NominalSpecification => new NominalSpecification { Code = Get<string>("Reference"), CostCentre = Get<string>("CostCentreCode"), Department = Get<string>("DepartmentCode") };
	}

	public partial class NominalSpecification
	{
		public string Reference => Code;
		public bool IsBlank => string.IsNullOrEmpty(Code);
	}

	public partial class ControlNominalCode
	{
		public Sage.Accounting.NominalLedger.NominalSpecification NominalSpecification { get => GetRef<Sage.Accounting.NominalLedger.NominalSpecification>(TableOf(typeof(Sage.Accounting.NominalLedger.NominalSpecification)) + "ID"); set => SetRef(TableOf(typeof(Sage.Accounting.NominalLedger.NominalSpecification)) + "ID", value); }
	}

	public partial class NominalManualJournalInstrument
	{
		public string InstrumentItemNarrative { get => Get<string>("InstrumentItemNarrative"); set => Set("InstrumentItemNarrative", value); }
		public string InstrumentNo { get => Get<string>("InstrumentNo"); set => Set("InstrumentNo", value); }
		public string BatchReference { get => Get<string>("BatchReference"); set => Set("BatchReference", value); }
		public NominalJournalInstrumentItem CreateNewInstrumentItem() { NominalJournalInstrumentItem item = new NominalJournalInstrumentItem(); Items.Add(item); return item; }
		public List<NominalJournalInstrumentItem> Items { get; } = new List<NominalJournalInstrumentItem>();
		public Sage.Accounting.Common.PostingReference PostingReference { get; set; }
		public void Dispose() { }
	}

	public partial class NominalJournalInstrumentItem
	{
		public Sage.Accounting.NominalLedger.NominalSpecification NominalSpecification { get => GetRef<Sage.Accounting.NominalLedger.NominalSpecification>(TableOf(typeof(Sage.Accounting.NominalLedger.NominalSpecification)) + "ID"); set => SetRef(TableOf(typeof(Sage.Accounting.NominalLedger.NominalSpecification)) + "ID", value); }
		public string Narrative { get => Get<string>("Narrative"); set => Set("Narrative", value); }
		public Sage.Accounting.TaxModule.TaxCode TaxCode { get => GetRef<Sage.Accounting.TaxModule.TaxCode>(TableOf(typeof(Sage.Accounting.TaxModule.TaxCode)) + "ID"); set => SetRef(TableOf(typeof(Sage.Accounting.TaxModule.TaxCode)) + "ID", value); }
		public string TransactionAnalysisCode { get => Get<string>("TransactionAnalysisCode"); set => Set("TransactionAnalysisCode", value); }
		public decimal DebitAmount { get => Get<decimal>("DebitAmount"); set => Set("DebitAmount", value); }
		public decimal CreditAmount { get => Get<decimal>("CreditAmount"); set => Set("CreditAmount", value); }
	}

	public partial class NominalCodes
	{
	}

	public partial class NominalSettlementJournalInstrumentItem
	{
		public Sage.Accounting.NominalLedger.NominalSpecification NominalSpecification { get => GetRef<Sage.Accounting.NominalLedger.NominalSpecification>(TableOf(typeof(Sage.Accounting.NominalLedger.NominalSpecification)) + "ID"); set => SetRef(TableOf(typeof(Sage.Accounting.NominalLedger.NominalSpecification)) + "ID", value); }
		public string Narrative { get => Get<string>("Narrative"); set => Set("Narrative", value); }
		public Sage.Accounting.TaxModule.TaxCode TaxCode { get => GetRef<Sage.Accounting.TaxModule.TaxCode>(TableOf(typeof(Sage.Accounting.TaxModule.TaxCode)) + "ID"); set => SetRef(TableOf(typeof(Sage.Accounting.TaxModule.TaxCode)) + "ID", value); }
		public decimal GrossAmount { get => Get<decimal>("GrossAmount"); set => Set("GrossAmount", value); }
	}

	public partial class NominalAnalysisItem
	{
		public Sage.Accounting.NominalLedger.NominalSpecification NominalSpecification { get => GetRef<Sage.Accounting.NominalLedger.NominalSpecification>(TableOf(typeof(Sage.Accounting.NominalLedger.NominalSpecification)) + "ID"); set => SetRef(TableOf(typeof(Sage.Accounting.NominalLedger.NominalSpecification)) + "ID", value); }
		public string Narrative { get => Get<string>("Narrative"); set => Set("Narrative", value); }
		public decimal Amount { get => Get<decimal>("Amount"); set => Set("Amount", value); }
		public string TransactionAnalysisCode { get => Get<string>("TransactionAnalysisCode"); set => Set("TransactionAnalysisCode", value); }
	}

}

namespace Sage.Accounting.NominalLedger
{
	public partial class NominalCode
	{
		public string Reference { get; set; }
		public string CostCentreCode { get; set; }
		public string DepartmentCode { get; set; }
	}

	public partial class NominalCodes
	{
	}

}

namespace Sage.Accounting.NominalLedger
{
	public partial class NominalCodesFactory
	{
		public Sage.Accounting.NominalLedger.NominalCodes CreateNew() { return new Sage.Accounting.NominalLedger.NominalCodes(); }
	}

	public partial class ControlNominalCodesFactory
	{
		public Sage.Accounting.NominalLedger.ControlNominalCodes CreateNew() { return new Sage.Accounting.NominalLedger.ControlNominalCodes(); }
	}

	public partial class NominalModuleFactory
	{
	}

	public partial class NominalCodeFactory
	{
	}

}

namespace Sage.Accounting.NominalLedger
{
	public partial class NominalCodesFactory
	{
	}

	public partial class NominalModuleFactory
	{
	}

	public partial class NominalCodeFactory
	{
	}

	public partial class ControlNominalCodesFactory
	{
	}

}

namespace Sage.Accounting.NominalLedger
{
	public partial class ControlNominalCodesFactory
	{
	}

	public partial class NominalModuleFactory
	{
	}

	public partial class NominalCodesFactory
	{
	}

	public partial class NominalCodeFactory
	{
	}

}
