namespace Quaberia.SAAS.Brightpearl.Helpers
{
    using Quaberia.SAAS.Brightpearl.Client;
    using Quaberia.SAAS.Brightpearl.Objects;

    /// <summary>
    /// Finds PriceList ids by code, from the full list the service returns.
    /// </summary>
    public class PriceListLookupHelper : BaseGetLookupHelper<PriceList, string>
    {
        public PriceListLookupHelper(BrightpearlApiClient client) : base(client) { }

        protected override ServiceEnum GetService()
        {
            return ServiceEnum.product;
        }

        protected override string GetResource()
        {
            return "price-list";
        }

        protected override string GetLookupValue(PriceList record)
        {
            return record.code;
        }
    }
}
