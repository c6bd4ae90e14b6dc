/*
 * List type converter that labels its Filter entries "filter".
 */
using Quaberia.CRM.HubSpot.Api.Objects;
using Quaberia.Core.TypeConverters;

namespace Quaberia.CRM.HubSpot.TypeConverters
{
    public class FilterListConverter : ListConverter<Filter>
    {
        public FilterListConverter()
        {
            Label = "filter";
        }
    }
}
