/*
 * Resolves sales invoice sales line results through the company's dedicated sales invoice sales
 * line factory. No GetId is overridden here.
 */
using Sage.Peachtree.API;

namespace Quaberia.ERP.Sage50USV2023_0.Lookups
{
    internal class SalesInvoiceSalesLineLookupResult : LookupResult<SalesInvoiceSalesLine>
    {
        internal override Sage.Peachtree.API.Factories.EntityFactoryBase<SalesInvoiceSalesLine> Factory
        {
            get
            {
                return Company.Factories.SalesInvoiceSalesLineFactory;
            }
        }
    }
}
