// Stand-in for the Sage 200 SDK (Sage.Accounting): the members of Sage.Accounting.PriceBook the Sage 200 parts call.
using System;
using System.Collections.Generic;
using Sage.Common.Data;
using Sage.ObjectStore;

namespace Sage.Accounting.PriceBook
{
	public partial class PriceBands
	{
		/// <summary>The company's standard price band (null when none is marked standard).</summary>
		public static PriceBand ReturnStandardBand()
		{
			foreach (PriceBand band in new PriceBands())
				if (band.ThisIsTheStandardBand)
					return band;
			return null;
		}
	}

	public partial class PriceBand
	{
		public Sage.Accounting.SystemManager.FinancialCurrency Currency { get => GetRef<Sage.Accounting.SystemManager.FinancialCurrency>("SYSCurrencyID"); set => SetRef("SYSCurrencyID", value); }
		public string Name { get => Get<string>("Name"); set => Set("Name", value); }
		public string Description { get => Get<string>("Description"); set => Set("Description", value); }
		public bool ThisIsTheStandardBand { get => Get<bool>("ThisIsTheStandardBand"); set => Set("ThisIsTheStandardBand", value); }
	}

	public partial class PriceBookCustomers
	{
	}

}

namespace Sage.Accounting.PriceBook
{
	public partial class PriceBand
	{
		public void AddCustomer(object arg0) { }
	}

}
