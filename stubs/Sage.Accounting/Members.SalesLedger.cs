// Stand-in for the Sage 200 SDK (Sage.Accounting): the members of Sage.Accounting.SalesLedger the Sage 200 parts call.
using System;
using System.Collections.Generic;
using Sage.Common.Data;
using Sage.ObjectStore;

namespace Sage.Accounting.SalesLedger
{
	public partial class SalesModuleFactory
	{
	}

	public partial class CustomersFactory
	{
		public Sage.Accounting.SalesLedger.Customers CreateNew() { return new Sage.Accounting.SalesLedger.Customers(); }
	}

	public partial class PostedSalesAccountEntriesFactory
	{
		public Sage.Accounting.SalesLedger.PostedSalesAccountEntries CreateNew() { return new Sage.Accounting.SalesLedger.PostedSalesAccountEntries(); }
	}

	public partial class CustDeliveryAddresses
	{
	}

	public partial class CustomerContact
	{
		public string FirstName { get => Get<string>("FirstName"); set => Set("FirstName", value); }
		public string MiddleName { get => Get<string>("MiddleName"); set => Set("MiddleName", value); }
		public string LastName { get => Get<string>("LastName"); set => Set("LastName", value); }
		public DbKey SLCustomerContactDbKey { get => Get<DbKey>("SLCustomerContactDbKey"); set => Set("SLCustomerContactDbKey", value); }
		public Sage.Accounting.Common.Salutation Salutation { get => GetRef<Sage.Accounting.Common.Salutation>(TableOf(typeof(Sage.Accounting.Common.Salutation)) + "ID") ?? new Sage.Accounting.Common.Salutation(); set => SetRef(TableOf(typeof(Sage.Accounting.Common.Salutation)) + "ID", value); }
		public bool SuppressIsDefaultTraderContactException { get => Get<bool>("SuppressIsDefaultTraderContactException"); set => Set("SuppressIsDefaultTraderContactException", value); }
		public bool SuppressIsOnlyTraderContactException { get => Get<bool>("SuppressIsOnlyTraderContactException"); set => Set("SuppressIsOnlyTraderContactException", value); }
		public Sage.Accounting.SalesLedger.Customer Customer { get; set; }
	}

	public partial class CustomerContactValue
	{
		public bool IsPreferredValue { get => Get<bool>("IsPreferredValue"); set => Set("IsPreferredValue", value); }
		public string ValueCountryCode { get => Get<string>("ValueCountryCode"); set => Set("ValueCountryCode", value); }
		public string ValueAreaCode { get => Get<string>("ValueAreaCode"); set => Set("ValueAreaCode", value); }
		public string ValueSubscriberNumber { get => Get<string>("ValueSubscriberNumber"); set => Set("ValueSubscriberNumber", value); }
	}

}

namespace Sage.Accounting.SalesLedger
{
	public partial class SalesLedgerFactory
	{
	}

}

namespace Sage.Accounting.SalesLedger
{
	public partial class SalesLedgerFactory
	{
	}

}

namespace Sage.Accounting.SalesLedger
{
	public partial class SalesLedgerFactory
	{
	}

}
