/*
 * List converter for FilterGroup items that passes the label "filter group" to the shared
 * ListConverter base.
 */
using Quaberia.Core.TypeConverters;
using Quaberia.Ecommerce.MagentoV2.ApiClient;

namespace Quaberia.Ecommerce.MagentoV2.TypeConverters
{
    public class FilterGroupListConverter : ListConverter<FilterGroup>
    {
        public FilterGroupListConverter()
        {
            Label = "filter group";
        }
    }
}
