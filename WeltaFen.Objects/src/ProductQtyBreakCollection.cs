/*
 * Typed BaseCollection of ProductQtyBreak entries, used as Product.ProductQtyBreaks, adding
 * nothing else.
 */
namespace WeltaFen.Objects
{
	public class ProductQtyBreakCollection : BaseCollection<ProductQtyBreak>
	{
		public ProductQtyBreakCollection()
		{
			
		}
	}
}
