/*
 * Specialises the generic list converter for LookupFieldSetting items, setting its Label to
 * "lookup field".
 */
using Quaberia.Core.TypeConverters;
using Quaberia.SAAS.Workbooks.Objects;

namespace Quaberia.SAAS.Workbooks.TypeConverters
{
    public class LookupFieldSettingListConverter : ListConverter<LookupFieldSetting>
    {
        public LookupFieldSettingListConverter()
        {
            this.Label = "lookup field";
        }
    }
}
