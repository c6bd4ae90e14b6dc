// Stand-in for the Sage 200 SDK (Sage.Accounting): the members of Sage.Accounting.PurchaseLedger the Sage 200 parts call.
using System;
using System.Collections.Generic;
using Sage.Common.Data;
using Sage.ObjectStore;

namespace Sage.Accounting.PurchaseLedger
{
	public partial class PostedPurchaseAccountEntriesFactory
	{
		public Sage.Accounting.PurchaseLedger.PostedPurchaseAccountEntries CreateNew() { return new Sage.Accounting.PurchaseLedger.PostedPurchaseAccountEntries(); }
	}

	public partial class SuppliersFactory
	{
		public Sage.Accounting.PurchaseLedger.Suppliers CreateNew() { return new Sage.Accounting.PurchaseLedger.Suppliers(); }
	}

	public partial class Supplier
	{
		public bool AutoGeneratingAccountReference { get => Get<bool>("AutoGeneratingAccountReference"); set => Set("AutoGeneratingAccountReference", value); }
		public Sage.Accounting.Details.PrimaryBank PrimaryBank { get => Owned<Sage.Accounting.Details.PrimaryBank>("PrimaryBank"); set => SetOwned("PrimaryBank", value); }
		public Sage.Accounting.Details.SupplierPaymentGroup SupplierPaymentGroup { get => Owned<Sage.Accounting.Details.SupplierPaymentGroup>("SupplierPaymentGroup"); set => SetOwned("SupplierPaymentGroup", value); }
		public string ShortName { get => Get<string>("ShortName"); set => Set("ShortName", value); }
		public Sage.Accounting.Details.SupplierAccount SupplierAccount => Part<Sage.Accounting.Details.SupplierAccount>();
		public Sage.Accounting.Details.CreditInfo CreditInfo { get => Owned<Sage.Accounting.Details.CreditInfo>("CreditInfo"); set => SetOwned("CreditInfo", value); }
		public short PaymentTermsDays { get => Get<short>("PaymentTermsDays"); set => Set("PaymentTermsDays", value); }
		public bool OnHold { get => Get<bool>("OnHold"); set => Set("OnHold", value); }
		public int? MonthsToKeepTransactions { get => Get<int?>("MonthsToKeepTransactions"); set => Set("MonthsToKeepTransactions", value); }
		public string DefaultNominalAccountNumber { get => Get<string>("DefaultNominalAccountNumber"); set => Set("DefaultNominalAccountNumber", value); }
		public string DefaultNominalCostCentre { get => Get<string>("DefaultNominalCostCentre"); set => Set("DefaultNominalCostCentre", value); }
		public string DefaultNominalDepartment { get => Get<string>("DefaultNominalDepartment"); set => Set("DefaultNominalDepartment", value); }
		public string TaxRegistrationCode { get => Get<string>("TaxRegistrationNumber"); set => Set("TaxRegistrationNumber", value); }
		public Sage.Accounting.TaxModule.TaxCode DefaultTaxCode { get => GetRef<Sage.Accounting.TaxModule.TaxCode>("DefaultTaxCodeID"); set => SetRef("DefaultTaxCodeID", value); }
		public Sage.Accounting.Details.MainAddress MainAddress { get => Owned<Sage.Accounting.Details.MainAddress>("MainAddress"); set => SetOwned("MainAddress", value); }
		public Sage.Accounting.SystemManager.CountryCode CountryCode { get => GetRef<Sage.Accounting.SystemManager.CountryCode>(TableOf(typeof(Sage.Accounting.SystemManager.CountryCode)) + "ID"); set => SetRef(TableOf(typeof(Sage.Accounting.SystemManager.CountryCode)) + "ID", value); }
		public string MainTelephoneAreaCode { get => Get<string>("MainTelephoneAreaCode"); set => Set("MainTelephoneAreaCode", value); }
		public string MainTelephoneCountryCode { get => Get<string>("MainTelephoneCountryCode"); set => Set("MainTelephoneCountryCode", value); }
		public string MainTelephoneSubscriberNumber { get => Get<string>("MainTelephoneSubscriberNumber"); set => Set("MainTelephoneSubscriberNumber", value); }
		public string MainFaxAreaCode { get => Get<string>("MainFaxAreaCode"); set => Set("MainFaxAreaCode", value); }
		public string MainFaxCountryCode { get => Get<string>("MainFaxCountryCode"); set => Set("MainFaxCountryCode", value); }
		public string MainFaxSubscriberNumber { get => Get<string>("MainFaxSubscriberNumber"); set => Set("MainFaxSubscriberNumber", value); }
		public string MainWebSite { get => Get<string>("MainWebSite"); set => Set("MainWebSite", value); }
		public Sage.Accounting.Details.DefaultContact DefaultContact { get => Owned<Sage.Accounting.Details.DefaultContact>("DefaultContact"); set => SetOwned("DefaultContact", value); }
		public bool IsDirty { get => Get<bool>("IsDirty"); set => Set("IsDirty", value); }
		public long TradingAccountID { get => Get<long>("TradingAccountID"); set => Set("TradingAccountID", value); }
	}

	public partial class PendingPurchaseBatchEntry
	{
		public List<PendingPurchaseBatchItem> BatchItems { get; } = new List<PendingPurchaseBatchItem>();
	}

	public partial class SupplierContact
	{
		public string ContactName { get => Get<string>("ContactName"); set => Set("ContactName", value); }
		public Sage.Accounting.Common.Salutation Salutation { get => GetRef<Sage.Accounting.Common.Salutation>(TableOf(typeof(Sage.Accounting.Common.Salutation)) + "ID") ?? new Sage.Accounting.Common.Salutation(); set => SetRef(TableOf(typeof(Sage.Accounting.Common.Salutation)) + "ID", value); }
		public string FirstName { get => Get<string>("FirstName"); set => Set("FirstName", value); }
		public string MiddleName { get => Get<string>("MiddleName"); set => Set("MiddleName", value); }
		public string LastName { get => Get<string>("LastName"); set => Set("LastName", value); }
	}

	public partial class SupplierContactValue
	{
		public bool IsPreferredValue { get => Get<bool>("IsPreferredValue"); set => Set("IsPreferredValue", value); }
		public string ValueCountryCode { get => Get<string>("ValueCountryCode"); set => Set("ValueCountryCode", value); }
		public string ValueAreaCode { get => Get<string>("ValueAreaCode"); set => Set("ValueAreaCode", value); }
		public string ValueSubscriberNumber { get => Get<string>("ValueSubscriberNumber"); set => Set("ValueSubscriberNumber", value); }
	}

}

namespace Sage.Accounting.PurchaseLedger
{
	public partial class PurchaseLedgerFactory
	{
	}

	public partial class PurchaseModuleFactory
	{
		public PurchaseModule Fetch() => PersistentObject.Single<PurchaseModule>();
	}

}

namespace Sage.Accounting.PurchaseLedger
{
	public partial class PurchaseLedgerFactory
	{
	}

	public partial class PurchaseModuleFactory
	{
	}

}

namespace Sage.Accounting.PurchaseLedger
{
	public partial class PurchaseLedgerFactory
	{
	}

	public partial class PurchaseModuleFactory
	{
	}

}
