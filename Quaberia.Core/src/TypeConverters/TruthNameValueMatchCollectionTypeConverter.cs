/*
 * Shows a List<TruthNameValueMatch> as a count such as "1 match field" or "2 match fields". Text
 * cannot be converted back.
 */
namespace Quaberia.Core.TypeConverters
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;
    using Quaberia.Core.Objects;

    public class TruthNameValueMatchCollectionTypeConverter : StringConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) =>
            false;

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
        {
            string str = "0 match fields";
            try
            {
                int count = ((List<TruthNameValueMatch>) value).Count;
                if (count == 1)
                {
                    return "1 match field";
                }
                return (count.ToString() + " match fields");
            }
            catch
            {
                // A null value, or one of another type, throws inside the try and falls back to "0
                // match fields".
                return str;
            }
        }
    }
}
