/*
 * Shows any value through its ToString. Null is returned as null rather than as an empty string,
 * and destType is ignored.
 */
namespace Quaberia.Core.TypeConverters
{
    using System;
    using System.ComponentModel;
    using System.Globalization;
    using Quaberia.Authentication.Core;

    public class VariableTypeConverter : StringConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
        {
            if (value == null)
            {
                return value;
            }
            return value.ToString();
        }
    }
}
