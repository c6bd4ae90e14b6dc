namespace Quaberia.SAAS.Brightpearl.Helpers
{
    using Quaberia.SAAS.Brightpearl.Client;
    using Quaberia.SAAS.Brightpearl.Objects;

    /// <summary>
    /// Finds Currency ids by code, from the full list the service returns.
    /// </summary>
    public class CurrencyLookupHelper : BaseGetLookupHelper<Currency, string>
    {
        public CurrencyLookupHelper(BrightpearlApiClient client) : base(client) { }

        protected override ServiceEnum GetService()
        {
            return ServiceEnum.accounting;
        }

        protected override string GetResource()
        {
            return "currency";
        }

        protected override string GetLookupValue(Currency record)
        {
            return record.code;
        }
    }
}
