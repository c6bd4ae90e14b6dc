/*
 * References an item by description; LookupValue returns Description unchanged, null included.
 */
using Quaberia.ERP.SageEvolutionV7.Interface;

namespace Quaberia.ERP.SageEvolutionV7.Model
{
    public class LookupByDescriptionObject : ILookupObject
    {
        public string Description { get; set; }
        public string LookupValue => Description;
    }
}
