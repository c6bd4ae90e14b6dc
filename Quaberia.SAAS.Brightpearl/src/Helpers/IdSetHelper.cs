namespace Quaberia.SAAS.Brightpearl.Helpers
{
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Builds the id sets the service takes in a path, e.g. "1,3,5-8".
    /// </summary>
    public static class IdSetHelper
    {
        public static string BuildIdSet(IEnumerable<int> ids)
        {
            var parts = new List<string>();
            var sorted = ids.Distinct().OrderBy(i => i).ToList();

            for (int i = 0; i < sorted.Count; i++)
            {
                int start = sorted[i];
                while (i + 1 < sorted.Count && sorted[i + 1] == sorted[i] + 1)
                {
                    i++;
                }
                parts.Add(start == sorted[i] ? start.ToString() : start + "-" + sorted[i]);
            }

            return string.Join(",", parts);
        }

        /// <summary>
        /// Splits the ids into sets of at most maxCount ids whose text stays within maxLength.
        /// </summary>
        public static List<string> BuildIdSets(IEnumerable<int> ids, int maxLength, int maxCount)
        {
            var sets = new List<string>();
            var current = new List<int>();

            foreach (var id in ids.Distinct().OrderBy(i => i))
            {
                current.Add(id);
                if (current.Count > maxCount || BuildIdSet(current).Length > maxLength)
                {
                    current.RemoveAt(current.Count - 1);
                    sets.Add(BuildIdSet(current));
                    current = new List<int> { id };
                }
            }

            if (current.Count > 0)
            {
                sets.Add(BuildIdSet(current));
            }

            return sets;
        }
    }
}
