/*
 * Identifies sales tax code results by their ID, not a reference number, and resolves them through
 * the company's sales tax code factory.
 */
using Sage.Peachtree.API;

namespace Quaberia.ERP.Sage50USV2023_0.Lookups
{
    internal class SalesTaxCodeLookupResult : LookupResult<SalesTaxCode>
    {
        internal override string GetId(SalesTaxCode record)
        {
            return record.ID;
        }

        internal override Sage.Peachtree.API.Factories.EntityFactoryBase<SalesTaxCode> Factory
        {
            get
            {
                return Company.Factories.SalesTaxCodeFactory;
            }
        }
    }
}
