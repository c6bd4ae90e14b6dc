/*
 * Shows a style collection in a property grid as a count summary. The singular is used only for
 * exactly 1, so 0 gives "0 styles (click to view)".
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;

namespace WeltaFen.Objects.TypeConverters.Collections
{
    public class StyleConverter : StringConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
        {
            int count = ((CollectionBase)value).Count;
            string itemType = (count == 1) ? "style" : "styles";

            return string.Format("{0} {1} (click to view)", count, itemType);
        }

    }
}
