/*
 * Shows one TruthNameValue as name = 'value', e.g. Status = 'Open'. A null value shows as an empty
 * string.
 */
namespace Quaberia.Core.TypeConverters
{
    using System;
    using System.ComponentModel;
    using System.Globalization;
    using Quaberia.Core.Objects;

    public class TruthNameValueTypeConverter : StringConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
        {
            // Any other type throws InvalidCastException here, as nothing catches it.
            TruthNameValue truthNameValue = (TruthNameValue) value;
            if (truthNameValue == null)
            {
                return string.Empty;
            }
            return string.Format("{0} = '{1}'", truthNameValue.Name.ToString(), truthNameValue.Value);
        }
    }
}
