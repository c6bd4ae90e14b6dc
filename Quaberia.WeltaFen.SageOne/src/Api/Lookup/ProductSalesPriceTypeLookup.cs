/*
 * Finds a sales price type record by name, then by displayed name. Both matches run against active
 * price types fetched once per instance. Null comes back when neither field is set or no entry
 * matches.
 */
using System.Collections.Generic;
using System.Linq;
using WeltaFen.SageOne.Api.Objects.Product;

namespace WeltaFen.SageOne.Api.Lookup
{
    public class ProductSalesPriceTypeLookup : BaseLookup<ProductSalesPriceType>
    {
        private List<ProductSalesPriceType> _cache;

        public ProductSalesPriceTypeLookup(SageOneApiClient client) : base(client)
        {
            _cache = new List<ProductSalesPriceType>();
        }

        protected override string GetResource()
        {
            return "product_sales_price_types";
        }

        /// <summary>
        /// Unlike the other resolvers, this returns the whole record rather than an id, and any id
        /// on the input is not looked at.
        /// </summary>
        public ProductSalesPriceType GetProductSalesPriceType(ProductSalesPriceType salesPriceType)
        {
            ProductSalesPriceType existing = null;
            if (!string.IsNullOrEmpty(salesPriceType.name))
            {
                existing = GetProductSalesPriceTypeByName(salesPriceType.name);
            }
            if (existing == null && !string.IsNullOrEmpty(salesPriceType.displayed_as))
            {
                existing = GetProductSalesPriceTypeByDisplayedAs(salesPriceType.displayed_as);
            }

            return existing;
        }

        public ProductSalesPriceType GetProductSalesPriceTypeByName(string name)
        {
            BuildCache();

            return _cache.FirstOrDefault(l => l.name == name);
        }

        public ProductSalesPriceType GetProductSalesPriceTypeByDisplayedAs(string displayedAs)
        {
            BuildCache();

            return _cache.FirstOrDefault(l => l.displayed_as == displayedAs);
        }

        private void BuildCache()
        {
            // An empty result keeps the count at zero, so the next lookup fetches again.
            if (_cache.Count == 0)
            {
                System.Collections.Specialized.NameValueCollection parameters = new System.Collections.Specialized.NameValueCollection();
                parameters.Add("attributes", "id,name");
                // Only active price types are requested, and this one list serves both the name
                // and the displayed-name matches until the instance is discarded.
                parameters.Add("active", "true");
                _cache = GetRecords(parameters);
            }
        }
    }
}
