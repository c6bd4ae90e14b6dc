/*
 * Shows a string array as a count. For example, null gives "0 items (click to edit)" and one
 * element gives "1 item (click to edit)". destType is ignored.
 */
namespace Quaberia.Core.TypeConverters
{
    using System;
    using System.ComponentModel;
    using System.Globalization;

    public class ArrayConverter : StringConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
        {
            int num = 0;
            if (value != null)
            {
                num = ((string[]) value).Length;
            }
            string str = (num == 1) ? "item" : "items";
            return string.Format("{0} {1} (click to edit)", num, str);
        }
    }
}
