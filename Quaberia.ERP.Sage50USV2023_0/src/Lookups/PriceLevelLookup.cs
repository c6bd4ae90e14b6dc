/*
 * Maps between price level names and their positions in the company's inventory price level
 * definitions, remembering each name once it has been found.
 */
using Sage.Peachtree.API;
using System.Collections.Generic;
using System.Linq;

namespace Quaberia.ERP.Sage50USV2023_0.Lookups
{
    class PriceLevelLookup
    {
        private PriceLevelDefinitionCollection m_Collection;
        private Dictionary<short, string> m_Cache;

        internal PriceLevelLookup(Company company)
        {
            m_Collection = company.Defaults.Inventory.PriceLevelDefinitions;
            m_Cache = new Dictionary<short, string>();
        }

        /// <summary>
        /// Returns -1 when no definition has the given name, and such misses are not stored. For
        /// names Retail, Trade and Bulk, looking up Trade returns 1 and caches 1 with Trade.
        /// </summary>
        internal short LookupLevel(string value)
        {
            short result = -1;
            if (m_Cache.ContainsValue(value))
            {
                result = m_Cache.First(c => c.Value == value).Key;
            }
            else
            {
                for (int i = 0; i < m_Collection.Count; i ++)
                {
                    if (m_Collection[i].Name == value)
                    {
                        result = (short) i;
                        m_Cache.Add(result, value);
                        break;
                    }
                }
            }

            return result;
        }

        internal string LookupName(short value)
        {
            // Indexes the definitions directly, so the value must be a valid position, such as one
            // returned by LookupLevel.
            return m_Collection[value].Name;
        }

    }
}
