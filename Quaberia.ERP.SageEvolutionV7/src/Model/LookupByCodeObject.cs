/*
 * References an item only by its code, which LookupValue returns unchanged, null included.
 */
using Quaberia.ERP.SageEvolutionV7.Interface;

namespace Quaberia.ERP.SageEvolutionV7.Model
{
    public class LookupByCodeObject : ILookupObject
    {
        public string Code { get; set; }

        public string LookupValue => Code;
    }
}
