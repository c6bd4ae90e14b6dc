namespace Quaberia.SAAS.Brightpearl.Helpers
{
    using Quaberia.SAAS.Brightpearl.Client;
    using Quaberia.SAAS.Brightpearl.Objects;

    /// <summary>
    /// Finds Season ids by name, from the full list the service returns.
    /// </summary>
    public class SeasonLookupHelper : BaseGetLookupHelper<Season, string>
    {
        public SeasonLookupHelper(BrightpearlApiClient client) : base(client) { }

        protected override ServiceEnum GetService()
        {
            return ServiceEnum.product;
        }

        protected override string GetResource()
        {
            return "season";
        }

        protected override string GetLookupValue(Season record)
        {
            return record.name;
        }
    }
}
