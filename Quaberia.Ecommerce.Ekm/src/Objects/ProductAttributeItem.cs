namespace Quaberia.Ecommerce.Ekm.Objects
{
	/// <summary>
	/// An attribute assigned to a product, by its id.
	/// </summary>
	public class ProductAttributeItem : BaseEkmObject
	{
	}
}
