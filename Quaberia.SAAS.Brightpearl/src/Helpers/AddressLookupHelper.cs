/*
 * Resolves postal address ids in the contact service by fetching the whole postal-address resource
 * and matching records on postal code, using its base class's fetch-and-cache logic.
 */
namespace Quaberia.SAAS.Brightpearl.Helpers
{
    using Quaberia.SAAS.Brightpearl.Client;
    using Quaberia.SAAS.Brightpearl.Objects;

    public class AddressLookupHelper : BaseGetLookupHelper<Objects.Address, string>
    {
        public AddressLookupHelper(BrightpearlApiClient client) : base(client) { }

        protected override ServiceEnum GetService()
        {
            return ServiceEnum.contact;
        }

        protected override string GetResource()
        {
            return "postal-address";
        }

        protected override string GetLookupValue(Objects.Address record)
        {
            // A null postal code keeps the record out of the id cache, though it still enters the
            // record cache.
            return record.postalCode;
        }
    }
}
