/*
 * List type converter for ObjectExportSettings entries, which labels each entry "Association".
 */
using Quaberia.CRM.HubSpot.Objects;
using Quaberia.Core.TypeConverters;

namespace Quaberia.CRM.HubSpot.TypeConverters
{
    public class ObjectExportSettingsListTypeConverter : ListConverter<ObjectExportSettings>
    {
        public ObjectExportSettingsListTypeConverter()
        {
            Label = "Association";
        }
    }
}
