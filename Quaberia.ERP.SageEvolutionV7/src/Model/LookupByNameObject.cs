/*
 * References an item by name; LookupValue returns Name unchanged, null included.
 */
using Quaberia.ERP.SageEvolutionV7.Interface;

namespace Quaberia.ERP.SageEvolutionV7.Model
{
    public class LookupByNameObject : ILookupObject
    {
        public string Name { get; set; }
        public string LookupValue => Name;
    }
}
