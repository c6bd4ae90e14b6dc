// Stand-in for the Sage 200 SDK (Sage.Accounting): types of Sage.Accounting.PriceBook the Sage 200 parts use.
using System;
using System.Collections.Generic;
using Sage.Common.Data;
using Sage.ObjectStore;

namespace Sage.Accounting.PriceBook
{
	public enum NewSellingPriceTermsEnum { LinkToStandardPrice, SetToZero }

	public partial class PriceBand : Sage.Accounting.PersistentPriceBand { }

}

namespace Sage.Accounting.PriceBook
{
	public enum NewSellingPriceTerms { SetToZero, LinkToStandardPrice }

	public partial class PriceBands : PersistentObjectCollection<PriceBand> { }

	public partial class PriceBookCustomer : PersistentObject { }

	public partial class PriceBookCustomers : PersistentObjectCollection<PriceBookCustomer> { }

}

namespace Sage.Accounting.PriceBook
{
	public enum DiscountOrSurchargeTypeEnum { Discount, Percent }

}
