/*
 * Turns an inventory collection into a one-line count summary instead of listing its items.
 */
using System;
using System.Collections;
using System.Globalization;
using System.ComponentModel;

namespace WeltaFen.Objects.TypeConverters.Collections
{
    public class InventoryConverter : StringConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
        {
            var count = ((CollectionBase)value).Count;
            // Only a count of exactly one is singular; for example, 1 gives "1 inventory (click to
            // view)" and 3 gives "3 inventories (click to view)".
            var itemText = count == 1 ? "inventory" : "inventories";
            return string.Format("{0} {1} (click to view)", count, itemText);
        }
    }
}
