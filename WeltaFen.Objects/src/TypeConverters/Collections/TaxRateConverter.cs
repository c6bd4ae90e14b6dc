/*
 * Shows a tax rate collection in a property grid as a count summary. The singular is used only for
 * exactly 1, so 0 gives "0 tax rates (click to view)".
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;

namespace WeltaFen.Objects.TypeConverters.Collections
{
    public class TaxRateConverter : StringConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
        {
            int count = ((CollectionBase)value).Count;
            string itemType = (count == 1) ? "tax rate" : "tax rates";

            return string.Format("{0} {1} (click to view)", count, itemType);
        }
    }
}
