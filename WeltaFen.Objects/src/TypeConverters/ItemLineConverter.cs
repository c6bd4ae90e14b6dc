/*
 * Turns a collection of item lines into a count summary that describes each line as a product.
 */
using System;
using System.Collections;
using System.Globalization;
using System.ComponentModel;

namespace WeltaFen.Objects.TypeConverters
{
    public class ItemLineConverter : StringConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
        {
            var count = ((CollectionBase)value).Count;
            // Only a count of exactly one is singular, so an empty collection reads "0 products
            // (click to view)".
            var itemText = count == 1 ? "product" : "products";
            return string.Format("{0} {1} (click to view)", count, itemText);
        }
    }
}
