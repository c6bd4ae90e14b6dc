/*
 * Specialises the generic list converter for Filter items, giving it the label "filter".
 */
using Quaberia.Core.TypeConverters;
using Quaberia.SAAS.Workbooks.Objects;

namespace Quaberia.SAAS.Workbooks.TypeConverters
{
    public class FilterListConverter : ListConverter<Filter>
    {
        public FilterListConverter()
        {
            this.Label = "filter";
        }
    }
}
