using System.Collections.Generic;
using System.IO;
using System.Linq;
using Quaberia.Core;
using Quaberia.Core.Helpers;
using Quaberia.Core.Objects;

namespace Quaberia.XsltFunctions.Mappings
{
    /// <summary>
    /// Extension object the XSLT Transform task adds to every transform. Looks values up in the
    /// named data mappings kept in the data directory (mappings.xml).
    /// </summary>
    public class MappingFunctions
    {
        /// <summary>
        /// True when the named mapping has an entry whose From value matches the value.
        /// </summary>
        /// <param name="exactMatch">Equal values match; otherwise one must contain the other.</param>
        /// <param name="mappingContainsValue">Without an exact match: the entry contains the value when true, the value contains the entry when false.</param>
        public bool MapFromExists(string mappingName, string value, bool exactMatch, bool mappingContainsValue)
        {
            return Find(mappingName).Any(m => Matches(m.From, value, exactMatch, mappingContainsValue));
        }

        /// <summary>
        /// True when the named mapping has an entry whose To value matches the value.
        /// </summary>
        public bool MapToExists(string mappingName, string value, bool exactMatch, bool mappingContainsValue)
        {
            return Find(mappingName).Any(m => Matches(m.To, value, exactMatch, mappingContainsValue));
        }

        private static bool Matches(string mapped, string value, bool exactMatch, bool mappingContainsValue)
        {
            mapped = mapped ?? string.Empty;
            value = value ?? string.Empty;
            if (exactMatch)
            {
                return mapped == value;
            }
            return mappingContainsValue ? mapped.Contains(value) : value.Contains(mapped);
        }

        /// <summary>
        /// The entries of the named mapping; none when the file or the mapping does not exist.
        /// </summary>
        private static List<Mapping> Find(string mappingName)
        {
            var file = Path.Combine(RunTime.DataDirectory, Consts.Filename.DataMappings);
            var dataMappings = File.Exists(file) ? SerializeHelper.Deserialize<List<DataMapping>>(file, null, true) : null;
            return dataMappings?.FirstOrDefault(d => d.Name == mappingName)?.Mappings ?? new List<Mapping>();
        }
    }
}
