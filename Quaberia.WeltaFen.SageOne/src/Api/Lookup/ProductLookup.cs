/*
 * Product lookup by item code or description, using the shared goods search against the products
 * resource.
 */
using WeltaFen.SageOne.Api.Objects.Product;

namespace WeltaFen.SageOne.Api.Lookup
{
    public class ProductLookup : GoodsLookup<Product>
    {
        public ProductLookup(SageOneApiClient client) : base(client)
        {
        }

        protected override string GetResource()
        {
            return "products";
        }
    }
}
