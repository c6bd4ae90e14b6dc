/*
 * Summarises a List<MappingField> for display. An empty list reads "Default Mapping" and a
 * non-empty one reads "Custom Mapping" with its field count. It reports that it can convert to any
 * type, but never converts from one.
 */
namespace Quaberia.Core.TypeConverters
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;
    using Quaberia.Authentication.Core;
    using Quaberia.Core.Objects;

    public class MappingFieldListTypeConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return false;
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return true;
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            return null;
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            string str = string.Empty;
            try
            {
                // A null value, any other type or an exception all give an empty string.
                if ((value != null) && (value is List<MappingField>))
                {
                    List<MappingField> list = value as List<MappingField>;
                    if (list.Count == 0)
                    {
                        return "Default Mapping";
                    }
                    // Example: one field gives "Custom Mapping (1 field)", and four give "Custom
                    // Mapping (4 fields)".
                    return string.Format("Custom Mapping ({0} field{1})", list.Count, (list.Count > 1) ? "s" : string.Empty);
                }
            }
            catch (Exception)
            {
            }
            return str;
        }
    }
}
