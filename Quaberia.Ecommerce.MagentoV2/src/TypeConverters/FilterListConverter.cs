/*
 * List converter for Filter items that passes the label "filter" to the shared ListConverter base.
 */
using Quaberia.Core.TypeConverters;
using Quaberia.Ecommerce.MagentoV2.ApiClient;

namespace Quaberia.Ecommerce.MagentoV2.TypeConverters
{
    public class FilterListConverter : ListConverter<Filter>
    {
        public FilterListConverter()
        {
            Label = "filter";
        }
    }
}
