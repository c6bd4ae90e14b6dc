/*
 * Ways a custom field value is entered: date, entry field, list or option.
 */
using System.Xml.Serialization;

namespace Quaberia.VelriRen.Objects.Rest
{
    public enum CustomFieldEntryMethodEnum
    {
        Date,
        EntryField,
        List,
        Option
    }
}
