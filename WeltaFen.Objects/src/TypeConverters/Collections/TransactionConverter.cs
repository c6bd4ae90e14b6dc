/*
 * Shows a transaction collection in a property grid as a count summary. The singular is used only
 * for exactly 1, so 1 gives "1 transaction (click to view)".
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;

namespace WeltaFen.Objects.TypeConverters.Collections
{
    public class TransactionConverter : StringConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
        {
            int count = ((CollectionBase)value).Count;
            string itemType = (count == 1) ? "transaction" : "transactions";
            return string.Format("{0} {1} (click to view)", count, itemType);
        }
    }
}
