using Sage.Peachtree.API;

namespace Quaberia.ERP.Sage50US.Lookups
{
    internal class SalesOrderLookupResult : LookupResult<Sage.Peachtree.API.SalesOrder>
    {
        /// <summary>
        /// Sales orders are identified by ReferenceNumber, the field matched during the update
        /// lookup.
        /// </summary>
        internal override string GetId(SalesOrder record)
        {
            return record.ReferenceNumber;
        }

        internal override Sage.Peachtree.API.Factories.EntityFactoryBase<Sage.Peachtree.API.SalesOrder> Factory
        {
            get
            {
                return Company.Factories.SalesOrderFactory;
            }
        }
    }
}
