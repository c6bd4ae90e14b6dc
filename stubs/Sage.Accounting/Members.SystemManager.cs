// Stand-in for the Sage 200 SDK (Sage.Accounting): the members of Sage.Accounting.SystemManager the Sage 200 parts call.
using System;
using System.Collections.Generic;
using Sage.Common.Data;
using Sage.ObjectStore;

namespace Sage.Accounting.SystemManager
{
	public partial class SystemSettingFactory
	{
	}

	public partial class FinancialCurrencyFactory
	{
	}

	public partial class CurrencyISOCode
	{
		public string Code { get => Get<string>("Code"); set => Set("Code", value); }
	}

	public partial class CurrencyISOCodeFactory
	{
		public Sage.Accounting.SystemManager.CurrencyISOCode Fetch(object arg0) { return PersistentObject.FetchBy<Sage.Accounting.SystemManager.CurrencyISOCode>(arg0); }
	}

	public partial class CountryCodeFactory
	{
		public Sage.Accounting.SystemManager.CountryCode Fetch(object arg0) { return PersistentObject.FetchBy<Sage.Accounting.SystemManager.CountryCode>(arg0); }
	}

	public partial class CurrencyCoordinator
	{
		public decimal DefinedCurrencyToRate { get; set; }
		public decimal DefinedCurrencyFromRate { get; set; }
		public CurrencyCoordinator CalculateCurrencyRates() => this;
	}

	public partial class SYSTraderContactRole
	{
		public bool IsMandatory { get => Get<bool>("IsMandatory"); set => Set("IsMandatory", value); }
		public bool UseWithDocuments { get => Get<bool>("UseWithDocuments"); set => Set("UseWithDocuments", value); }
	}

	public partial class SYSTraderContactRolesFactory
	{
	}

	public partial class CountryCode
	{
		public string Code { get => Get<string>("Code"); set => Set("Code", value); }
		public string Name { get => Get<string>("Name"); set => Set("Name", value); }
	}

	public partial class CompanyDetailFactory
	{
	}

}

namespace Sage.Accounting.SystemManager
{
	public partial class SYSTraderContactRole
	{
		public string Role { get => Get<string>("Role"); set => Set("Role", value); }
	}

	public partial class CountryCode
	{
		public bool EU { get => Get<bool>("EU"); set => Set("EU", value); }
	}

}

namespace Sage.Accounting.SystemManager
{
	public partial class CountryCode
	{
		/// <summary>The country code's key.</summary>
		public DbKey SYSCountryCode => PrimaryKey;
	}

}
