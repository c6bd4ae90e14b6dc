/*
 * Stock item lookup by item code or description, using the shared goods search against the
 * stock_items resource.
 */
using WeltaFen.SageOne.Api.Objects.Product;

namespace WeltaFen.SageOne.Api.Lookup
{
    public class StockItemLookup : GoodsLookup<StockItem>
    {
        public StockItemLookup(SageOneApiClient client) : base(client)
        {
        }

        protected override string GetResource()
        {
            return "stock_items";
        }
    }
}
