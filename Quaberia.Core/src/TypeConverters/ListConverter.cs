/*
 * Shows any IEnumerable<T> as a count followed by Label, which defaults to "Item" and can be set.
 */
namespace Quaberia.Core.TypeConverters
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;
    using System.Linq;

    public class ListConverter<T> : TypeConverter
    {
        public ListConverter()
        {
            this.Label = "Item";
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (value is IEnumerable<T>)
            {
                IEnumerable<T> enumerable = value as IEnumerable<T>;
                // Only a count of exactly one drops the s: 0 gives "0 Items", 1 gives "1 Item" and
                // 3 gives "3 Items". The sequence may be enumerated up to three times.
                return string.Format("{0} {1}{2}", enumerable.Count<T>(), this.Label, ((enumerable.Count<T>() > 1) || (enumerable.Count<T>() == 0)) ? "s" : "");
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public string Label { get; set; }
    }
}
