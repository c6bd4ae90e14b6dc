using Sage.Peachtree.API;

namespace Quaberia.ERP.Sage50US.Lookups
{
    internal class VendorLookupResult : LookupResult<Vendor>
    {
        /// <summary>
        /// Vendors are identified by their ID, the same field LoadOrCreate matches second.
        /// </summary>
        internal override string GetId(Vendor record)
        {
            return record.ID;
        }

        internal override Sage.Peachtree.API.Factories.EntityFactoryBase<Vendor> Factory
        {
            get
            {
                return Company.Factories.VendorFactory;
            }
        }
    }
}
