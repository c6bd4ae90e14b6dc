/*
 * Looks up sales invoice lines through the company's generic transaction line factory, while its
 * result type resolves them as sales invoice sales lines.
 */
using Sage.Peachtree.API;
using Sage.Peachtree.API.Collections.Generic;
using Sage.Peachtree.API.Factories;

namespace Quaberia.ERP.Sage50USV2023_0.Lookups
{
    internal class SalesInvoiceSalesLineLookup : EntityLookup<Sage.Peachtree.API.TransactionLine, SalesInvoiceSalesLineLookupResult, SalesInvoiceSalesLine>
    {
        public SalesInvoiceSalesLineLookup(Company company) : base(company)
        {

        }

        internal override EntityFactoryBase<TransactionLine> Factory
        {
            get
            {
                return Company.Factories.TransactionLineFactory;
            }
        }

        /// <summary>
        /// Returns null instead of an entity list, so this lookup offers no list of lines.
        /// </summary>
        internal override EntityList<TransactionLine> List
        {
            get
            {
                return null;
            }
        }
    }
}
