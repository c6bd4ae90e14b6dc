/*
 * Settings-grid converter for List<T> properties that shows a count summary such as "1 option
 * selected (click to edit)"; a null value shows "0 options selected".
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;


namespace Quaberia.Ecommerce.CloudCommercePro.TypeConverters
{
    public class ListConverter<T> : ArrayConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
        {
            var countOfValue = 0;

            if (value != null)
            {
                // This is a direct cast, so a value that is not a List<T> throws
                // InvalidCastException.
                countOfValue = ((List<T>)value).Count;
            }

            var plural = countOfValue == 1 ? "option" : "options";
            return string.Format("{0} {1} selected (click to edit)", countOfValue, plural);
        }
    }
}
