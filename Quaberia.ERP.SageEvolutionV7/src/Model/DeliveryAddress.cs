/*
 * An address that also carries a code and description; LookupValue returns the Code, so lookups
 * match it by code.
 */
using Quaberia.ERP.SageEvolutionV7.Interface;

namespace Quaberia.ERP.SageEvolutionV7.Model
{
    public class DeliveryAddress : Address, ILookupObject
    {
        public string Code { get; set; }
        public string Description { get; set; }
        public string LookupValue => Code;
    }
}
