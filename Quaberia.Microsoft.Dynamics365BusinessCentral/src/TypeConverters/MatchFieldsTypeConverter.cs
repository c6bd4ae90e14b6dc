/*
 * Shows a list of match fields in a property grid as a count, e.g. "Matching on 3 field(s).", and
 * refuses conversion back from text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.TypeConverters
{

    public class MatchFieldsTypeConverter<T> : StringConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, System.Type sourceType)
        {
            return false;
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
        {
            int count = 0;
            if (value != null)
            {
                // A null value gives a count of 0; destType is not examined.
                count = ((List<T>)value).Count;
            }
            return $"Matching on {count} field(s).";
        }

    }
}
