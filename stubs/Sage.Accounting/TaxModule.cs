// Stand-in for the Sage 200 SDK (Sage.Accounting): types of Sage.Accounting.TaxModule the Sage 200 parts use.
using System;
using System.Collections.Generic;
using Sage.Common.Data;
using Sage.ObjectStore;

namespace Sage.Accounting.TaxModule
{
	public partial class TaxCode : Sage.Accounting.PersistentTaxCode { }

}

namespace Sage.Accounting.TaxModule
{
	public partial class TaxAnalysisItem : PersistentObject { }

	public partial class TaxCodes : Sage.Accounting.PersistentTaxCodes
	{
		protected override Type ItemType => typeof(TaxCode);
		public new TaxCode First => (TaxCode)FirstItem;
		public new TaxCode this[int index] => (TaxCode)Items[index];
		public new IEnumerator<TaxCode> GetEnumerator() => System.Linq.Enumerable.ToList(System.Linq.Enumerable.Cast<TaxCode>(Items)).GetEnumerator();
	}

	public partial class TaxCodesFactory
	{
		public static TaxCodesFactory Factory { get; } = new TaxCodesFactory();
	}

}

namespace Sage.Accounting.TaxModule
{
	public partial class TaxCodeFactory
	{
		public static TaxCodeFactory Factory { get; } = new TaxCodeFactory();
	}

	public partial class TaxModuleFactory
	{
		public static TaxModuleFactory Factory { get; } = new TaxModuleFactory();
	}

}
