/*
 * Shows a List<T> as its items' text joined with ", ", so a list of 1, 2 and 3 reads "1, 2, 3".
 * Other values go to the base TypeConverter.
 */
namespace Quaberia.Core.TypeConverters
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;

    public class ListDetailConverter<T> : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) =>
            false;

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            List<T> list = value as List<T>;
            if (list != null)
            {
                // string.Join writes a null item as an empty string.
                return string.Join<T>(", ", list);
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
