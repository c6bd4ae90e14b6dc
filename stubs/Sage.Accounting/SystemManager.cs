// Stand-in for the Sage 200 SDK (Sage.Accounting): types of Sage.Accounting.SystemManager the Sage 200 parts use.
using System;
using System.Collections.Generic;
using Sage.Common.Data;
using Sage.ObjectStore;

namespace Sage.Accounting.SystemManager
{
	public partial class CountryCode : Sage.Accounting.PersistentCountryCode { }

	public partial class CurrencyISOCode : Sage.Accounting.PersistentSYSCurrencyISOCode { }

	public partial class CurrencyISOCodeFactory
	{
		public static CurrencyISOCodeFactory Factory { get; } = new CurrencyISOCodeFactory();
	}

	public partial class FinancialCurrency : Sage.Accounting.PersistentFinancialCurrency { }

	public partial class FinancialCurrencyFactory
	{
		public static FinancialCurrencyFactory Factory { get; } = new FinancialCurrencyFactory();
	}

	public partial class SYSTraderContactRole : PersistentObject { }

}

namespace Sage.Accounting.SystemManager
{
	public partial class CompanyDetailFactory
	{
		public static CompanyDetailFactory Factory { get; } = new CompanyDetailFactory();
	}

	public partial class CountryCodeFactory
	{
		public static CountryCodeFactory Factory { get; } = new CountryCodeFactory();
	}

	public partial class CurrencyCoordinator { }

	public partial class SYSDocumentLayoutVersion : Sage.Accounting.PersistentSYSDocumentLayoutVersion { }

	public partial class SYSDocumentLayoutVersions : PersistentObjectCollection<SYSDocumentLayoutVersion> { }

	public partial class SYSTraderContactRolesFactory
	{
		public static SYSTraderContactRolesFactory Factory { get; } = new SYSTraderContactRolesFactory();
	}

	public partial class SystemSettingFactory
	{
		public static SystemSettingFactory Factory { get; } = new SystemSettingFactory();
	}

}
