namespace Quaberia.Ecommerce.AmazonSellerCentral.Model.Finances
{
	/// <summary>
	/// Describes changes in seller's inventory.
	/// </summary>
	public class RemovalShipmentItem
	{
		/// <summary>
		/// Gets or sets the removal shipment item identifier.
		/// </summary>
		/// <value>The removal shipment item identifier.</value>
		public string RemovalShipmentItemId { get; set; }

		/// <summary>
		/// Gets or sets the tax collection model applied on the item.
		/// </summary>
		/// <value>The tax collection model.</value>
		/// <remarks>Valid values: MarketplaceFacilitator or Standard.</remarks>
		public string TaxCollectionModel { get; set; }

		/// <summary>
		/// Gets or sets the fulfillment network SKU.
		/// </summary>
		/// <value>The fulfillment network SKU.</value>
		public string FulfillmentNetworkSKU { get; set; }

		/// <summary>
		/// Gets or sets the quantity.
		/// </summary>
		/// <value>The quantity.</value>
		public int? Quantity { get; set; }

		/// <summary>
		/// Gets or sets the revenue.
		/// </summary>
		/// <value>The revenue.</value>
		public Currency Revenue { get; set; }

		/// <summary>
		/// Gets or sets the fee amount.
		/// </summary>
		/// <value>The fee amount.</value>
		public Currency FeeAmount { get; set; }

		/// <summary>
		/// Gets or sets the tax amount.
		/// </summary>
		/// <value>The tax amount.</value>
		public Currency TaxAmount { get; set; }

		/// <summary>
		/// Gets or sets the amount of tax that has been withheld.
		/// </summary>
		/// <value>The tax withheld.</value>
		public Currency TaxWithheld { get; set; }

	}
}
