// Stand-in for the Sage 200 SDK (Sage.Accounting): the price bands a customer is limited to (its
// SLCustomerPriceMapping rows, each naming a PriceBand) and a band's type, that the v12 customer export
// reads, written from its callers over the company store.
using System;
using Sage.Common.Data;
using Sage.ObjectStore;

namespace Sage.Accounting
{
	public partial class PersistentCustomer
	{
		/// <summary>The customer's price band mappings (SLCustomerPriceMapping rows holding its key).</summary>
		public PersistentSLCustomerPriceMappings SLCustomerPriceMappings => Children<PersistentSLCustomerPriceMappings>();
	}

	/// <summary>A price band that a customer may be charged from.</summary>
	[Serializable]
	[PersistentObject("SLCustomerPriceMapping")]
	public partial class PersistentSLCustomerPriceMapping : PersistentObject
	{
		public PersistentPriceBand PriceBand => GetRef<PersistentPriceBand>("PriceBandID");
	}

	[Serializable]
	public partial class PersistentSLCustomerPriceMappings : PersistentObjectCollection<PersistentSLCustomerPriceMapping> { }

	public partial class PersistentPriceBand
	{
		/// <summary>The band's type (the key kept in its PriceBandTypeID column).</summary>
		public DbKey PriceBandTypeDbKey { get => Get<DbKey>("PriceBandTypeID"); set => Set("PriceBandTypeID", value); }
	}
}
