/*
 * Specialises the generic list converter for RelationshipSetting items, setting its Label to
 * "relationship".
 */
using Quaberia.Core.TypeConverters;
using Quaberia.SAAS.Workbooks.Objects;

namespace Quaberia.SAAS.Workbooks.TypeConverters
{
    public class RelationshipSettingListConverter : ListConverter<RelationshipSetting>
    {
        public RelationshipSettingListConverter()
        {
            this.Label = "relationship";
        }
    }
}
