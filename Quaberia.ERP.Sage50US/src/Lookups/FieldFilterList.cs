using System;
using System.Collections.Generic;

using Sage.Peachtree.API.Collections.Generic;

using Quaberia.Core;

using Quaberia.ERP.Sage50US.Objects;


namespace Quaberia.ERP.Sage50US.Lookups
{
    /// <summary>
    /// A group of field filters joined all by And or all by Or into one Sage filter expression.
    /// </summary>
    public class FieldFilterList
    {
        /// <summary>
        /// The collection of filters and filter details in the group.
        /// </summary>
        public List<FieldFilter> Filters { get; set; }

        /// <summary>
        /// How the individual filters should be combined.
        /// </summary>
        public FilterTypeEnum FilterType { get; set; }

        public FieldFilterList()
        {
            Filters = new List<FieldFilter>();
            FilterType = FilterTypeEnum.And;
        }

        /// <summary>
        /// Converts the filter list to a match expression that can be applied to a Sage query.
        /// </summary>
        /// <param name="recordType">The type of object being used for the filter expression</param>
        /// <returns></returns>
        public FilterExpression ToFilterExpression(Type recordType)
        {
            // An empty list throws here, so callers should check Count first as FromFields does.
            if (Filters.Count == 0)
                throw new Exception("There must be at least one filter.");

            FilterExpression filterExpression = Filters[0].ToFilterExpression(recordType);

            // Filters are folded left to right, e.g. A, B, C with And gives (A AndAlso B) AndAlso
            // C.
            for (int i = 1; i < Filters.Count; i++)
            {
                // A FilterType outside And and Or leaves only the first filter in the expression.
                switch (this.FilterType)
                {
                    case FilterTypeEnum.And:
                        filterExpression = FilterExpression.AndAlso(filterExpression, Filters[i].ToFilterExpression(recordType));
                        break;
                    case FilterTypeEnum.Or:
                        filterExpression = FilterExpression.OrElse(filterExpression, Filters[i].ToFilterExpression(recordType));
                        break;
                }
            }

            return filterExpression;
        }

        /// <summary>
        /// Helper function to provide clarity into this filter design construct
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Gives "1 Filter" for one filter and "N Filters" otherwise, including "0 Filters".
            return ($"{Filters.Count} Filter{(Filters.Count != 1 ? "s" : string.Empty)}");
        }

    }

}
