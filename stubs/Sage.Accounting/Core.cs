// Stand-in for the Sage 200 SDK (Sage.Accounting): settings, nominal specifications, account
// look-ups and child collections, written by hand over the company store.
using System;
using System.Collections.Generic;
using System.Linq;
using Sage.Common.Data;
using Sage.ObjectStore;

namespace Sage.Accounting.Common
{
	public partial class AnalysisCodeValues : PersistentObjectCollection<AnalysisCodeValue> { }
}

namespace Sage.Accounting.NominalLedger
{
	/// <summary>The nominal ledger's settings; makes the specification (account, cost centre, department) of a nominal code.</summary>
	public partial class NominalModule : PersistentObject
	{
		public NominalSpecification CreateNominalSpecification(string accountNumber, string costCentre, string department)
		{
			return new NominalSpecification { Code = accountNumber ?? string.Empty, CostCentre = costCentre ?? string.Empty, Department = department ?? string.Empty };
		}
	}

	public partial class NominalSpecification
	{
		public string Code { get => Get<string>("Code"); set => Set("Code", value); }
		public string CostCentre { get => Get<string>("CostCentre"); set => Set("CostCentre", value); }
		public string Department { get => Get<string>("Department"); set => Set("Department", value); }
	}

	public partial class NominalModuleFactory
	{
		public NominalModule Fetch() => PersistentObject.Single<NominalModule>();
	}

	public partial class NominalCodeFactory
	{
		/// <summary>The nominal code of the specification (account reference, cost centre and department), or null.</summary>
		public NominalCode Fetch(NominalSpecification specification)
		{
			NominalCodes codes = new NominalCodes();
			codes.Query.Filters.Add(new Filter("Reference", specification.Code));
			codes.Query.Filters.Add(new Filter("CostCentreCode", specification.CostCentre ?? string.Empty));
			codes.Query.Filters.Add(new Filter("DepartmentCode", specification.Department ?? string.Empty));
			codes.Find();
			return codes.First;
		}
	}
}

namespace Sage.Accounting.SystemManager
{
	/// <summary>The company's system settings.</summary>
	public partial class SystemSetting : PersistentObject
	{
		public bool UseSegmentedAddress { get => Get<bool>("UseSegmentedAddress"); set => Set("UseSegmentedAddress", value); }
	}

	public partial class SystemSettingFactory
	{
		public SystemSetting Fetch() => PersistentObject.Single<SystemSetting>();
	}

	/// <summary>The company's own details (name, address, country).</summary>
	public partial class CompanyDetail : PersistentObject
	{
		public ContactDetail ContactDetail => new ContactDetail(this);
	}

	public partial class ContactDetail
	{
		private readonly CompanyDetail _company;
		public ContactDetail(CompanyDetail company) { _company = company; }
		/// <summary>The company's country (column SYSCountryCodeID); an empty code when none is set.</summary>
		public CountryCode CountryCode => PersistentObject.FetchBy<CountryCode>(_company.GetValue("SYSCountryCodeID") is object v ? (object)Convert.ToInt64(v) : null) ?? new CountryCode();
	}

	public partial class CompanyDetailFactory
	{
		public CompanyDetail Fetch() => PersistentObject.Single<CompanyDetail>();
	}
}

namespace Sage.Accounting.TradeLedger
{
	public partial class Traders
	{
		/// <summary>The account column of the collection's records.</summary>
		protected virtual string AccountColumn => "AccountNumber";

		/// <summary>The account with the given reference, or null.</summary>
		public Trader this[string accountReference]
		{
			get
			{
				Query.Filters.Clear();
				Query.Filters.Add(new Filter(AccountColumn, accountReference));
				Find();
				return (Trader)FirstItem;
			}
		}
	}
}

namespace Sage.Accounting.SalesLedger
{
	public partial class Customers
	{
		protected override string AccountColumn => "CustomerAccountNumber";
		public new Customer this[string accountReference] => (Customer)base[accountReference];
	}
}

namespace Sage.Accounting.PurchaseLedger
{
	public partial class Suppliers
	{
		protected override string AccountColumn => "SupplierAccountNumber";
		public new Supplier this[string accountReference] => (Supplier)base[accountReference];
	}
}

namespace Sage.Accounting
{
	public partial class PersistentWarehouse
	{
		/// <summary>The warehouse's key.</summary>
		public DbKey Warehouse => PrimaryKey;
	}
}

namespace Sage.Accounting.SystemManager
{
	public partial class FinancialCurrencyFactory
	{
		/// <summary>The company's base currency, or null.</summary>
		public FinancialCurrency GetBaseCurrency() => new FinancialCurrencies().FirstOrDefault(c => c.ThisIsBaseCurrency);

		/// <summary>The currency of the ISO code, or null when the company has none for it.</summary>
		public FinancialCurrency FetchByISOCode(CurrencyISOCode isoCode)
		{
			if (isoCode == null) return null;
			FinancialCurrencies currencies = new FinancialCurrencies();
			currencies.Query.Filters.Add(new Filter("SYSCurrencyISOCodeID", isoCode.KeyValue));
			return currencies.First;
		}
	}

	public partial class FinancialCurrencies : PersistentObjectCollection<FinancialCurrency> { }
}

namespace Sage.Accounting.TradeLedger
{
	using Sage.Accounting.Common;

	public partial class Trader : IAnalysisCodedEntity
	{
		/// <summary>The analysis codes set up for the trader's table (rows of AnalysisCodeMapping naming it in EntityTable).</summary>
		public List<AnalysisCodeMapping> AnalysisCodeMappings
		{
			get
			{
				string table = TableName;
				return new AnalysisCodeMappings().Where(m => string.Equals(Convert.ToString(m.GetValue("EntityTable")), table, StringComparison.OrdinalIgnoreCase)).ToList();
			}
		}

		/// <summary>Sets the analysis value of the mapped property (its column).</summary>
		public void SetAnalysisValueByPropertyName(object propertyName, object value)
		{
			Set(Convert.ToString(propertyName), value);
		}
	}
}

namespace Sage.Accounting.Common
{
	public partial class AnalysisCodeMappings : PersistentObjectCollection<AnalysisCodeMapping> { }
}

namespace Sage.Accounting.SalesLedger
{
	/// <summary>The sales ledger module: its customers.</summary>
	public partial class SalesModule : PersistentObject
	{
		public Customers Customers => new Customers();
	}

	public partial class SalesModuleFactory
	{
		public SalesModule Fetch() => PersistentObject.Single<SalesModule>();
	}
}

namespace Sage.Accounting
{
	public partial class PersistentCustDeliveryAddress
	{
		/// <summary>The address's key.</summary>
		public DbKey CustDeliveryAddress => PrimaryKey;
	}
}

namespace Sage.Accounting.SalesLedger
{
	/// <summary>The sales ledger's settings (one row of SLSetting).</summary>
	[PersistentObject("SLSetting")]
	public partial class SalesLedger : Sage.Accounting.TradeLedger.TradeLedger { }

	public partial class SalesLedgerFactory
	{
		public SalesLedger Fetch() => PersistentObject.Single<SalesLedger>();
	}
}

namespace Sage.Accounting.PurchaseLedger
{
	/// <summary>The purchase ledger's settings (one row of PLSetting).</summary>
	[PersistentObject("PLSetting")]
	public partial class PurchaseLedger : Sage.Accounting.TradeLedger.TradeLedger { }

	public partial class PurchaseLedgerFactory
	{
		public PurchaseLedger Fetch() => PersistentObject.Single<PurchaseLedger>();
	}
}

namespace Sage.Accounting.TradeLedger
{
	using Sage.Accounting.NominalLedger;

	public partial class Trader
	{
		/// <summary>The account's default nominal code (its account number, cost centre and department columns).</summary>
		public NominalSpecification DefaultNominalCode
		{
			get => new NominalSpecification { Code = Get<string>("DefaultNominalAccountNumber"), CostCentre = Get<string>("DefaultNominalCostCentre"), Department = Get<string>("DefaultNominalDepartment") };
			set
			{
				Set("DefaultNominalAccountNumber", value?.Code);
				Set("DefaultNominalCostCentre", value?.CostCentre);
				Set("DefaultNominalDepartment", value?.Department);
			}
		}
	}
}

namespace Sage.Accounting.TradeLedger
{
	public partial class Trader
	{
		/// <summary>The column of the account reference ("CustomerAccountNumber", "SupplierAccountNumber").</summary>
		protected virtual string ReferenceColumn => "AccountNumber";
		/// <summary>The column of the account name.</summary>
		protected virtual string NameColumn => "AccountName";

		public string Reference { get => Get<string>(ReferenceColumn); set => Set(ReferenceColumn, value); }
		public string Name { get => Get<string>(NameColumn); set => Set(NameColumn, value); }
	}
}

namespace Sage.Accounting
{
	public partial class PersistentCustomer
	{
		protected override string ReferenceColumn => "CustomerAccountNumber";
		protected override string NameColumn => "CustomerAccountName";
	}
}

namespace Sage.Accounting.PurchaseLedger
{
	public partial class Supplier
	{
		protected override string ReferenceColumn => "SupplierAccountNumber";
		protected override string NameColumn => "SupplierAccountName";
	}
}
