/*
 * Shows a string array as a file count. For example, null gives "0 files (click to edit)" and one
 * element gives "1 file (click to edit)".
 */
namespace Quaberia.Core.TypeConverters
{
    using System;
    using System.ComponentModel;
    using System.Globalization;

    public class MultiFileConverter : StringConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
        {
            int length = 0;
            if (value != null)
            {
                length = ((string[]) value).Length;
            }
            string str = (length == 1) ? "file" : "files";
            return string.Format("{0} {1} (click to edit)", length, str);
        }
    }
}
