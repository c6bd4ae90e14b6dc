/*
 * Shared search for goods: subclasses give only the resource name. Each lookup sends a search
 * request with the code or description, then keeps the first record whose field equals it exactly,
 * or null when none does. Nothing is cached.
 */
using System.Linq;
using WeltaFen.SageOne.Api.Objects.Product;

namespace WeltaFen.SageOne.Api.Lookup
{
    public abstract class GoodsLookup<T> : BaseLookup<T> where T : Goods, new()
    {
        public GoodsLookup(SageOneApiClient client) : base(client)
        {
        }

        public T GetByItemCode(string itemCode)
        {
            System.Collections.Specialized.NameValueCollection parameters = GetParameters();
            parameters.Add("search", itemCode);

            return GetRecords(parameters).FirstOrDefault(c => c.item_code == itemCode);
        }

        public T GetByDescription(string description)
        {
            System.Collections.Specialized.NameValueCollection parameters = GetParameters();
            parameters.Add("search", description);

            return GetRecords(parameters).FirstOrDefault(c => c.description == description);
        }

        private System.Collections.Specialized.NameValueCollection GetParameters()
        {
            // Only id, item_code and description are requested, which are the fields the two
            // filters compare and the caller reads.
            return new System.Collections.Specialized.NameValueCollection()
            {
                { "attributes", "id,item_code,description" }
            };
        }
    }
}
