/*
 * Typed BaseCollection of ProductBom lines, used as Product.ProductBoms, adding no behaviour.
 */
namespace WeltaFen.Objects
{
	public class ProductBomCollection : BaseCollection<ProductBom>
	{
		public ProductBomCollection()
		{
		}
	}
}
