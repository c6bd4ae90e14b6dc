namespace Quaberia.SAAS.Brightpearl.Helpers
{
    using Quaberia.SAAS.Brightpearl.Client;
    using Quaberia.SAAS.Brightpearl.Objects;

    /// <summary>
    /// Finds Warehouse ids by name, from the full list the service returns.
    /// </summary>
    public class WarehouseLookupHelper : BaseGetLookupHelper<Warehouse, string>
    {
        public WarehouseLookupHelper(BrightpearlApiClient client) : base(client) { }

        protected override ServiceEnum GetService()
        {
            return ServiceEnum.warehouse;
        }

        protected override string GetResource()
        {
            return "warehouse";
        }

        protected override string GetLookupValue(Warehouse record)
        {
            return record.name;
        }
    }
}
