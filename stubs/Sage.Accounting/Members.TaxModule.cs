// Stand-in for the Sage 200 SDK (Sage.Accounting): the members of Sage.Accounting.TaxModule the Sage 200 parts call.
using System;
using System.Collections.Generic;
using Sage.Common.Data;
using Sage.ObjectStore;

namespace Sage.Accounting.TaxModule
{
	public partial class TaxCodesFactory
	{
		public Sage.Accounting.TaxModule.TaxCodes CreateNew() { return new Sage.Accounting.TaxModule.TaxCodes(); }
	}

	public partial class TaxAnalysisItem
	{
		public Sage.Accounting.TaxModule.TaxCode TaxCode { get => GetRef<Sage.Accounting.TaxModule.TaxCode>(TableOf(typeof(Sage.Accounting.TaxModule.TaxCode)) + "ID"); set => SetRef(TableOf(typeof(Sage.Accounting.TaxModule.TaxCode)) + "ID", value); }
		public decimal Goods { get => Get<decimal>("Goods"); set => Set("Goods", value); }
		public decimal TaxAmount { get => Get<decimal>("TaxAmount"); set => Set("TaxAmount", value); }
	}

}

namespace Sage.Accounting.TaxModule
{
	public partial class TaxModuleFactory
	{
		public TaxModuleEntries CreateNew() => new TaxModuleEntries();
		public TaxModuleEntries Fetch() => new TaxModuleEntries();
	}

	public partial class TaxCodeFactory
	{
		public Sage.Accounting.TaxModule.TaxCode FetchExemptTaxCode() { return PersistentObject.Single<Sage.Accounting.TaxModule.TaxCode>(); }
		public Sage.Accounting.TaxModule.TaxCode FetchTaxCodeWithCode(object arg0) { return PersistentObject.FetchBy<Sage.Accounting.TaxModule.TaxCode>(arg0); }
		public Sage.Accounting.TaxModule.TaxCode FetchFirstNonZeroRatedTaxCode() { return PersistentObject.Single<Sage.Accounting.TaxModule.TaxCode>(); }
	}

}

namespace Sage.Accounting.TaxModule
{
	public partial class TaxModuleFactory
	{
	}

	public partial class TaxCodeFactory
	{
	}

}

namespace Sage.Accounting.TaxModule
{
	public partial class TaxCodeFactory
	{
	}

	public partial class TaxModuleFactory
	{
	}

}
