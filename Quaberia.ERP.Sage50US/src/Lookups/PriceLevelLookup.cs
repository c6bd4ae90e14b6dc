/*
 * Maps inventory price level names to their positions in the company's price level definitions and
 * back. Found name-to-index pairs are kept in a small cache keyed by index.
 */
using System.Collections.Generic;
using System.Linq;

using Sage.Peachtree.API;

namespace Quaberia.ERP.Sage50US.Lookups
{
    class PriceLevelLookup
    {
        private PriceLevelDefinitionCollection m_Collection = null;
        /// <summary>
        /// Each entry maps an index to its name; only successful lookups are stored, so a name that
        /// is not found is scanned again on every call.
        /// </summary>
        private Dictionary<short, string> m_Cache = null;

        internal PriceLevelLookup(Sage.Peachtree.API.Company company)
        {
            this.m_Collection = company.Defaults.Inventory.PriceLevelDefinitions;
            this.m_Cache = new Dictionary<short, string>();
        }

        /// <summary>
        /// Returns the index of the matching value, or -1 if a match cannot be found.
        /// </summary>
        /// <param name="value">The price level</param>
        /// <returns>The index of the specified price level</returns>
        internal short LookupLevel(string value)
        {
            short result = -1;

            bool isCached = this.m_Cache.ContainsValue(value);

            if (isCached)
            {
                // Names compare exactly; for example, if "Level 2" was found at position 1, the
                // cache holds 1 and "Level 2" and the lookup returns 1.
                result = this.m_Cache.First(c => c.Value == value).Key;
            }
            else
            {
                for (int i = 0; i < this.m_Collection.Count; i++)
                {
                    if (this.m_Collection[i].Name == value)
                    {
                        result = (short)i;
                        this.m_Cache.Add(result, value);
                        break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Reads the definition collection directly by index without using the cache.
        /// </summary>
        internal string LookupName(short value)
        {
            return this.m_Collection[value].Name;
        }
    }
}
