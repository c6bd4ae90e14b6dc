namespace Quaberia.SAAS.Brightpearl.Helpers
{
    using System.Collections.Generic;
    using Quaberia.SAAS.Brightpearl.Client;
    using Quaberia.SAAS.Brightpearl.Objects;

    /// <summary>
    /// Finds Product ids with a search by SKU.
    /// </summary>
    public class ProductLookupHelper : BaseSearchLookupHelper<Product>
    {
        public ProductLookupHelper(BrightpearlApiClient client) : base(client) { }

        protected override ServiceEnum GetService()
        {
            return ServiceEnum.product;
        }

        protected override string GetResource()
        {
            return "product";
        }

        protected override string GetIdField()
        {
            return "productId";
        }

        protected override List<SearchParameter> GetSearchParameters(Product record)
        {
            var parameters = new List<SearchParameter>();

            if (record.identity?.sku != null)
            {
                parameters.Add(new SearchParameter("SKU", record.identity?.sku));
            }

            return parameters;
        }
    }
}
