using System.ComponentModel;

namespace WeltaFen.Objects
{
	/// <summary>
	/// Locations can be used to make stock items available at many warehouses, and therefore
	/// allow you to track the available stock for each warehouse.
	/// </summary>
	[System.Serializable]
	public class Location : BaseObject
	{
		/// <summary>
		/// Gets or sets the location name.
		/// </summary>
		/// <value>The name.</value>
		public string Name { get; set; }

		/// <summary>
		/// Gets or sets the location description.
		/// </summary>
		/// <value>The description.</value>
		public string Description { get; set; }

		/// <summary>
		/// Gets or sets the minimum level of stock to maintain.
		/// </summary>
		/// <value>The minimum level.</value>
		[ReadOnly(true)]
		public decimal? MinimumLevel { get; set; }

		/// <summary>
		/// Gets or sets the maximum level of stock to maintain.
		/// </summary>
		/// <value>The maximum level.</value>
		[ReadOnly(true)]
		public decimal? MaximumLevel { get; set; }

		/// <summary>
		/// Gets or sets the level of stock to reorder.
		/// </summary>
		/// <value>The reorder level.</value>
		[ReadOnly(true)]
		public decimal? ReorderLevel { get; set; }

		/// <summary>
		/// Gets or sets the quantity of stock in stock.
		/// </summary>
		/// <value>The qty in stock.</value>
		[ReadOnly(true)]
		public double? QtyInStock { get; set; }

		/// <summary>
		/// Gets or sets the qty ordered on suppliers.
		/// </summary>
		/// <value>The qty on order.</value>
		[ReadOnly(true)]
		public double? QtyOnOrder { get; set; }

		/// <summary>
		/// Gets or sets the qty allocated to customers.
		/// </summary>
		/// <value>The qty allocated.</value>
		[ReadOnly(true)]
		public double? QtyAllocated { get; set; }

		/// <summary>
		/// The maximum quantity of this item that could be built at this location.
		/// </summary>
		/// <value>The maximum build quantity.</value>
		public decimal? MaximumBuildQty { get; set; }

		/// <summary>
		/// Called to determine whether the MaximumBuildQty should be serialized into the final XML output.
		/// </summary>
		/// <returns>
		/// true if the MaximumBuildQty is not null.
		/// </returns>
		public virtual bool ShouldSerializeMaximumBuildQty() => MaximumBuildQty != null;

		/// <summary>
		/// If True then sales takings can be done.
		/// </summary>
		public bool? AllowSalesTrading { get; set; }

		/// <summary>
		/// The address of the location.
		/// </summary>
		public Contact Address { get; set; }

		/// <summary>
		/// This method is called to determine whether the address
		/// should be serialized into xml.
		/// </summary>
		/// <returns>Success of serialize based on if there is an address.</returns>
		public virtual bool ShouldSerializeAddress() => Address != null;

		/// <summary>
		/// The country code for VAT, in the form of something like GB (Great Britain)
		/// or DE (Germany).  The country will be used to setup the tax rates for the
		/// target location.
		/// </summary>
		public string VatCountryCode { get; set; }

		/// <summary>
		/// A collection of bins at this location.
		/// </summary>
		public BinCollection Bins { get; set; }

		/// <summary>
		/// Constructor method.
		/// </summary>
		public Location()
		{
			// Starts with an empty bin collection so callers can add bins without a null check.
			Bins = new BinCollection();

			// Locations are never sent as additions by default. An Insert set by the base class is
			// switched to Update, while any other operation is kept.
			if (RecordOperation == RecordOperationEnum.Insert)
			{
				RecordOperation = RecordOperationEnum.Update;
			}
		}
	}
}
