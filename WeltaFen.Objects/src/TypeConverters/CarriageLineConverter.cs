/*
 * Turns a carriage line item into one line of display text, or blank text when nothing is ordered.
 */
using System;
using System.Globalization;
using System.ComponentModel;

namespace WeltaFen.Objects.TypeConverters
{
    public class CarriageLineConverter : StringConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
        {
            var item = (Item)value;

            // A quantity of zero or less gives an empty string; otherwise Name is used, then
            // Description, then "Carriage Charge" when both are null or empty.
            return item.QtyOrdered > 0
                ? string.IsNullOrEmpty(item.Name)
                    ? string.IsNullOrEmpty(item.Description) ? "Carriage Charge" : item.Description
                    : item.Name
                : string.Empty;
        }
    }
}
