/*
 * Typed BaseCollection of ProductSupplier items, adding only a parameterless constructor.
 */
namespace WeltaFen.Objects
{
    public class ProductSupplierCollection : BaseCollection<ProductSupplier>
    {
        public ProductSupplierCollection()
            : base()
        {
        }


    }
    
}
