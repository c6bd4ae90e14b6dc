// Stand-in for the Sage 200 SDK (Sage.Accounting): types of Sage.Accounting.SalesLedger the Sage 200 parts use.
using System;
using System.Collections.Generic;
using System.Linq;
using Sage.Common.Data;
using Sage.ObjectStore;

namespace Sage.Accounting.SalesLedger
{
	public partial class CustDeliveryAddress : Sage.Accounting.PersistentCustDeliveryAddress { }

	[PersistentObject("SLCustomerContact")]
	public partial class CustomerContact : PersistentObject { }

	[PersistentObject("SLCustomerContactValue")]
	public partial class CustomerContactValue : PersistentObject { }

	public partial class CustomerContactValues : PersistentObjectCollection<CustomerContactValue> { }

	public partial class Customer : Sage.Accounting.PersistentCustomer { }

	public partial class Customers : Sage.Accounting.TradeLedger.Traders
	{
		protected override Type ItemType => typeof(Customer);
		public new Customer First => (Customer)FirstItem;
		public new Customer this[int index] => (Customer)Items[index];
		/// <summary>A new customer with the ledger's defaults: its default tax code, the base currency and the standard price band.</summary>
		public new Customer AddNew()
		{
			Customer customer = (Customer)AddNewItem();
			customer.Row["DefaultTaxCodeID"] = SalesLedgerFactory.Factory.Fetch().GetValue("DefaultTaxCodeID");
			customer.CustomerAccount.Currency = Sage.Accounting.SystemManager.FinancialCurrencyFactory.Factory.GetBaseCurrency();
			customer.PriceBand = Sage.Accounting.PriceBook.PriceBands.ReturnStandardBand();
			return customer;
		}
		public new IEnumerator<Customer> GetEnumerator() => System.Linq.Enumerable.Cast<Customer>(Items).ToList().GetEnumerator();
	}

}

namespace Sage.Accounting.SalesLedger
{
	public partial class CustDeliveryAddresses : PersistentObjectCollection<CustDeliveryAddress> { }

	public partial class CustomersFactory
	{
		public static CustomersFactory Factory { get; } = new CustomersFactory();
	}

	public partial class PostedSalesAccountEntries : Sage.Accounting.TradeLedger.PostedTradingAccountEntries
	{
		protected override Type ItemType => typeof(PostedSalesAccountEntry);
	}

	public partial class PostedSalesAccountEntriesFactory
	{
		public static PostedSalesAccountEntriesFactory Factory { get; } = new PostedSalesAccountEntriesFactory();
	}

	/// <summary>A posted customer transaction: the SLPostedCustomerTran row that the transaction exports read.</summary>
	[PersistentObject("SLPostedCustomerTran")]
	public partial class PostedSalesAccountEntry : Sage.Accounting.TradeLedger.PostedTradingAccountEntry { }

	public partial class SalesModuleFactory
	{
		public static SalesModuleFactory Factory { get; } = new SalesModuleFactory();
	}

}

namespace Sage.Accounting.SalesLedger
{
	public enum CustomerAccountTypeEnum { CashCustomer, CashOrder }

	public partial class SalesLedgerFactory
	{
		public static SalesLedgerFactory Factory { get; } = new SalesLedgerFactory();
	}

}
