using Quaberia.Core.TypeConverters;
using Quaberia.Ecommerce.Prestashop.Settings;

namespace Quaberia.Ecommerce.Prestashop.Converters
{
    /// <summary>
    /// List converter for the export filters; the label names each entry in the settings editor.
    /// </summary>
    public class FilterListConverter : ListConverter<Filter>
    {
        public FilterListConverter()
        {
            this.Label = "filter";
        }
    }
}
