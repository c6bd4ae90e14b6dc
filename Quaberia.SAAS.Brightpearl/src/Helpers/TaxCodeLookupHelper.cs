namespace Quaberia.SAAS.Brightpearl.Helpers
{
    using Quaberia.SAAS.Brightpearl.Client;
    using Quaberia.SAAS.Brightpearl.Objects;

    /// <summary>
    /// Finds TaxCode ids by code, from the full list the service returns.
    /// </summary>
    public class TaxCodeLookupHelper : BaseGetLookupHelper<TaxCode, string>
    {
        public TaxCodeLookupHelper(BrightpearlApiClient client) : base(client) { }

        protected override ServiceEnum GetService()
        {
            return ServiceEnum.accounting;
        }

        protected override string GetResource()
        {
            return "tax-code";
        }

        protected override string GetLookupValue(TaxCode record)
        {
            return record.code;
        }
    }
}
