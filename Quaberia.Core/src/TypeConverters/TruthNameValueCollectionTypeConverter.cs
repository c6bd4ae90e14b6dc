/*
 * Shows a List<TruthNameValue> as a count such as "1 value" or "5 values". Text cannot be
 * converted back.
 */
namespace Quaberia.Core.TypeConverters
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;
    using Quaberia.Core.Objects;

    public class TruthNameValueCollectionTypeConverter : StringConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) =>
            false;

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
        {
            string str = "0 values";
            try
            {
                int count = ((List<TruthNameValue>) value).Count;
                if (count == 1)
                {
                    return "1 value";
                }
                return (count.ToString() + " values");
            }
            catch
            {
                // A null value, or one of another type, throws inside the try and shows as "0
                // values".
                return str;
            }
        }
    }
}
