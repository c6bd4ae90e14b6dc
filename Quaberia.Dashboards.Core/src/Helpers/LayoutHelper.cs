using System;
using System.Collections.Generic;
using System.Linq;
using Quaberia.Dashboards.Core.Objects;

namespace Quaberia.Dashboards.Core.Helpers
{
    public static class LayoutHelper
    {
        /// <summary>
        /// Picks the smallest layout that fits the count; returns null when the count exceeds every
        /// layout.
        /// </summary>
        public static LayoutEnum? GetLayoutForElements(int elementCount)
        {
            LayoutEnum? layout = null;

            var layouts = GetLayoutsInMaxElementOrder();

            // Find out which is the most suitable layout for the number of elements
            // using the assumption that all layouts are in max element order.
            for (int i = 0; i < layouts.Count() && !layout.HasValue; i++)
            {
                // The first match is the smallest, because the list is sorted by capacity.
                if (layouts.ElementAt(i).GetMaxElements() >= elementCount)
                {
                    layout = layouts.ElementAt(i);
                }
            }

            return layout;
        }

        /// <summary>
        /// Capacity of the largest layout, e.g. r3c4 gives 12.
        /// </summary>
        public static int GetMaxElements()
        {
            return GetLayoutsInMaxElementOrder().Last().GetMaxElements();
        }

        private static List<LayoutEnum> GetLayoutsInMaxElementOrder()
        {
            List<LayoutEnum> layouts = Enum.GetValues(typeof(LayoutEnum)).Cast<LayoutEnum>().ToList();
            layouts.Sort((p1, p2) => p1.GetMaxElements().CompareTo(p2.GetMaxElements()));

            return layouts;
        }
    }
}
