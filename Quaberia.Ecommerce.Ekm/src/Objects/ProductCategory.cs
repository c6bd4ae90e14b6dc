namespace Quaberia.Ecommerce.Ekm.Objects
{
	/// <summary>
	/// A category of a product's breadcrumb, by its id.
	/// </summary>
	public class ProductCategory : BaseEkmObject
	{
	}
}
