/*
 * References an item by company name; LookupValue returns CompanyName unchanged, null included.
 */
using Quaberia.ERP.SageEvolutionV7.Interface;

namespace Quaberia.ERP.SageEvolutionV7.Model
{
    public class LookupByCompanyNameObject : ILookupObject
    {
        public string CompanyName { get; set; }
        public string LookupValue => CompanyName;
    }
}
