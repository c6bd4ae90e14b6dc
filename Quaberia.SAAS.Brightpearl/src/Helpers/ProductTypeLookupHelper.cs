namespace Quaberia.SAAS.Brightpearl.Helpers
{
    using Quaberia.SAAS.Brightpearl.Client;
    using Quaberia.SAAS.Brightpearl.Objects;

    /// <summary>
    /// Finds ProductType ids by name, from the full list the service returns.
    /// </summary>
    public class ProductTypeLookupHelper : BaseGetLookupHelper<ProductType, string>
    {
        public ProductTypeLookupHelper(BrightpearlApiClient client) : base(client) { }

        protected override ServiceEnum GetService()
        {
            return ServiceEnum.product;
        }

        protected override string GetResource()
        {
            return "product-type";
        }

        protected override string GetLookupValue(ProductType record)
        {
            return record.name;
        }
    }
}
