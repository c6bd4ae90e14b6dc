using Sage.Peachtree.API;

namespace Quaberia.ERP.Sage50US.Lookups
{
    internal class ReceiptLookupResult : LookupResult<Receipt>
    {
        /// <summary>
        /// Receipts are identified by ReferenceNumber rather than by an ID field, as with other
        /// transaction documents.
        /// </summary>
        internal override string GetId(Receipt record)
        {
            return record.ReferenceNumber;
        }

        internal override Sage.Peachtree.API.Factories.EntityFactoryBase<Sage.Peachtree.API.Receipt> Factory
        {
            get
            {
                return Company.Factories.ReceiptFactory;
            }
        }
    }
}
