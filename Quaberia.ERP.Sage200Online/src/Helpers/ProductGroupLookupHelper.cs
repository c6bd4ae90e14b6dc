using Quaberia.ERP.Sage200Online.ApiClient;
using Quaberia.ERP.Sage200Online.Objects;

namespace Quaberia.ERP.Sage200Online.Helpers
{
    /// <summary>
    /// Provides access to product group records in Sage 200, using the <b>code</b> field as the lookup value.
    /// </summary>
    public class ProductGroupLookupHelper : BaseStringLookupHelper<ProductGroup>
    {
        public ProductGroupLookupHelper(Sage200OnlineApiClient client) : base(client)
        {
        }

        protected override string GetResource()
        {
            return "product_groups";
        }

        public override string GetLookupValue(ProductGroup record)
        {
            return record.code;
        }

        protected override void SetLookupValue(ProductGroup record, string lookupValue)
        {
            record.code = lookupValue;
        }

        protected override ODataParameters GetParameters(string lookupValue)
        {
            return new ODataParameters()
            {
                Filter = string.Format("code eq '{0}'", (lookupValue ?? string.Empty).Replace("'", "''"))
            };
        }
    }
}
