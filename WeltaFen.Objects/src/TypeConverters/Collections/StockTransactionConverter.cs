/*
 * Turns a stock transaction collection into a one-line count summary instead of listing its items.
 */
using System;
using System.Collections;
using System.Globalization;
using System.ComponentModel;

namespace WeltaFen.Objects.TypeConverters.Collections
{
    public class StockTransactionConverter : StringConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
        {
            var count = ((CollectionBase)value).Count;
            // Only a count of exactly one is singular; for example, 2 gives "2 stock transactions
            // (click to view)".
            var itemText = count == 1 ? "stock transaction" : "stock transactions";
            return string.Format("{0} {1} (click to view)", count, itemText);
        }
    }
}
