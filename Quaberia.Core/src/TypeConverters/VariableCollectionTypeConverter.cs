/*
 * Shows a List<Variable> as a count such as "1 variable" or "4 variables". Text cannot be
 * converted back.
 */
namespace Quaberia.Core.TypeConverters
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;
    using Quaberia.Core.Objects;

    public class VariableCollectionTypeConverter : StringConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) =>
            false;

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
        {
            string str = "0 variables";
            try
            {
                int count = ((List<Variable>) value).Count;
                if (count == 1)
                {
                    return "1 variable";
                }
                return (count.ToString() + " variables");
            }
            catch
            {
                // A null value, or one of another type, throws inside the try and falls back to "0
                // variables".
                return str;
            }
        }
    }
}
