// Stand-in for the Sage 200 SDK (Sage.Accounting): the members that the v10 export of stock records
// reads beyond the rest of the stand-in (an item's units and supplier terms, a price band's key),
// written from their callers over the company store.
using Sage.Common.Data;
using Sage.ObjectStore;

namespace Sage.Accounting.Stock
{
	/// <summary>The units an item is sold in (StockItemUnit rows holding the item's key).</summary>
	public partial class StockItemUnits : PersistentObjectCollection<StockItemUnit> { }

	/// <summary>The unit of a supplier's lead time.</summary>
	public enum LeadTimeUnitEnum { EnumTimeUnitDay, EnumTimeUnitWeek, EnumTimeUnitMonth, EnumTimeUnitYear }

	/// <summary>Where a supplier's buying price comes from.</summary>
	public enum SupplierPricingSourceEnum { LastBuyingPrice, ListPrice }
}

namespace Sage.Accounting
{
	public partial class PersistentPriceBand
	{
		/// <summary>The band's key.</summary>
		public DbKey PriceBand => PrimaryKey;
	}
}
