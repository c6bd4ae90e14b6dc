/*
 * Typed BaseCollection of Product records; it adds no members itself.
 */
namespace WeltaFen.Objects
{
	public class ProductCollection : BaseCollection<Product>
	{
	}
}
