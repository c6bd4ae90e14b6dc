using Sage.Peachtree.API;
using Sage.Peachtree.API.Collections.Generic;
using Sage.Peachtree.API.Factories;

namespace Quaberia.ERP.Sage50US.Lookups
{
    /// <summary>
    /// Lookup for sales tax codes through the company's tax code factory. It only finds existing
    /// codes and offers no create method.
    /// </summary>
    internal class SalesTaxCodeLookup : EntityLookup<SalesTaxCode, SalesTaxCodeLookupResult, Sage.Peachtree.API.SalesTaxCode>
    {
        public SalesTaxCodeLookup(Company company) : base(company)
        {
        }

        internal override EntityFactoryBase<SalesTaxCode> Factory
        {
            get
            {
                return Company.Factories.SalesTaxCodeFactory;
            }
        }

        internal override EntityList<SalesTaxCode> List
        {
            get
            {
                return Company.Factories.SalesTaxCodeFactory.List();
            }
        }
    }

}
