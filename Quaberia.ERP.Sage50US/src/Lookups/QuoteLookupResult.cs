using Sage.Peachtree.API;

namespace Quaberia.ERP.Sage50US.Lookups
{
    internal class QuoteLookupResult : LookupResult<Quote>
    {
        /// <summary>
        /// Quotes are identified by ReferenceNumber, the same field used for orders and invoices.
        /// </summary>
        internal override string GetId(Quote record)
        {
            return record.ReferenceNumber;
        }

        internal override Sage.Peachtree.API.Factories.EntityFactoryBase<Sage.Peachtree.API.Quote> Factory
        {
            get
            {
                return Company.Factories.QuoteFactory;
            }
        }
    }
}
