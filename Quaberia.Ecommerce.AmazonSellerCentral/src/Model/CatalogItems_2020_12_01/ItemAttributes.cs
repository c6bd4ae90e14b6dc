namespace Quaberia.Ecommerce.AmazonSellerCentral.Model.CatalogItems_2020_12_01
{
	/// <summary>
	/// Describes the attributes of an item.
	/// </summary>
	public class ItemAttributes
	{		
	}
}
