/*
 * List type converter that labels its FilterGroup entries "filter group".
 */
using Quaberia.CRM.HubSpot.Api.Objects;
using Quaberia.Core.TypeConverters;

namespace Quaberia.CRM.HubSpot.TypeConverters
{
    public class FilterGroupListConverter : ListConverter<FilterGroup>
    {
        public FilterGroupListConverter()
        {
            Label = "filter group";
        }
    }
}
