// Stand-in for the Sage 200 SDK (Sage.Accounting): the members that the v12 sales order import and its customer helper
// call beyond those of the other Sage 200 parts (the trader's hold flag and account id, the flag value that creates one
// additional charge invoice, and the customers' price band links).
using System;
using Sage.ObjectStore;

namespace Sage.Accounting.TradeLedger
{
	public partial class Trader
	{
		public bool OnHold { get => Get<bool>("OnHold"); set => Set("OnHold", value); }
		public long TradingAccountID { get => Get<long>("TradingAccountID"); set => Set("TradingAccountID", value); }
	}
}

namespace Sage.Accounting.Details
{
	public partial class PrintAdditionalChargeInvoiceCreditEnum
	{
		public string CreateOne { get => Get<string>("CreateOne"); set => Set("CreateOne", value); }
	}
}

namespace Sage.Accounting.PriceBook
{
	/// <summary>A customer's link to a price band (rows naming the band in PriceBandDbKey and the customer in SLCustomerAccountDbKey).</summary>
	public partial class CustomerPriceBandMapping : PersistentObject { }

	public partial class CustomerPriceBandMappings : PersistentObjectCollection<CustomerPriceBandMapping> { }
}
