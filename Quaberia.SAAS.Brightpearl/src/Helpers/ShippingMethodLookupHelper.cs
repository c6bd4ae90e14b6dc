namespace Quaberia.SAAS.Brightpearl.Helpers
{
    using Quaberia.SAAS.Brightpearl.Client;
    using Quaberia.SAAS.Brightpearl.Objects;

    /// <summary>
    /// Finds ShippingMethod ids by code, from the full list the service returns.
    /// </summary>
    public class ShippingMethodLookupHelper : BaseGetLookupHelper<ShippingMethod, string>
    {
        public ShippingMethodLookupHelper(BrightpearlApiClient client) : base(client) { }

        protected override ServiceEnum GetService()
        {
            return ServiceEnum.warehouse;
        }

        protected override string GetResource()
        {
            return "shipping-method";
        }

        protected override string GetLookupValue(ShippingMethod record)
        {
            return record.code;
        }
    }
}
