using Quaberia.ERP.Sage200Online.ApiClient;
using Quaberia.ERP.Sage200Online.Objects;

namespace Quaberia.ERP.Sage200Online.Helpers
{
    /// <summary>
    /// Provides access to product records in Sage 200, using the <b>code</b> field as the lookup value.
    /// </summary>
    public class ProductLookupHelper : BaseStringLookupHelper<Product>
    {
        public ProductLookupHelper(Sage200OnlineApiClient client) : base(client)
        {
        }

        protected override string GetResource()
        {
            return "products";
        }

        public override string GetLookupValue(Product record)
        {
            return record.code;
        }

        protected override void SetLookupValue(Product record, string lookupValue)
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
