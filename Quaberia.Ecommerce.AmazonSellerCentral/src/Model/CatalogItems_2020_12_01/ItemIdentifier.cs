namespace Quaberia.Ecommerce.AmazonSellerCentral.Model.CatalogItems_2020_12_01
{
	/// <summary>
	/// Describes an identifier for an item. For example, its ISBN or UPC.
	/// </summary>
	public class ItemIdentifier
	{
		/// <summary>
		/// Gets or sets the type of the item identifier. Examples are EAN, GTIN, ISBN, and UPC.
		/// </summary>
		/// <value>The type of the identifier.</value>
		public string IdentifierType { get; set; }

		/// <summary>
		/// Gets or sets the identifier for the item. Examples are an ISBN or UPC.
		/// </summary>
		/// <value>The identifier.</value>
		public string Identifier { get; set; }
	}
}
