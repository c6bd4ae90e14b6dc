/*
 * Eleven custom field types, Button through TextArea, declared in alphabetical order.
 */
using System.Xml.Serialization;

namespace Quaberia.VelriRen.Objects.Rest
{
    public enum CustomFieldTypeEnum
    {
        Button,
        Checkbox,
        Currency,
        Date,
        Hyperlink,
        IPAddress,
        Number,
        Password,
        Percent,
        Text,
        TextArea
    }
}
