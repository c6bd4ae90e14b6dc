/*
 * Shows a Dictionary<string, object> as its entry count, e.g. "1 variable" or "3 variables".
 * destType is ignored.
 */
namespace Quaberia.Core.TypeConverters
{
    using Microsoft.Win32;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing.Design;
    using System.Globalization;
    using Quaberia.Authentication.Core;

    public class DictionaryTypeConverter : StringConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
        {
            string str = "0 variables";
            try
            {
                int count = ((Dictionary<string, object>) value).Count;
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
