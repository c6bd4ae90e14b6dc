/*
 * Shows a list of customer match fields in a property grid as a read-only summary such as
 * "Matching on 3 fields."
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace Quaberia.ERP.Sage50US.Objects
{
    public class MatchCustomersOnListTypeConverter : StringConverter
    {

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return false;
        }

        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, 
            object value, Type destType)
        {
            // Returns the summary whatever destType or culture is asked for. Null gives "Matching
            // on 0 fields.", and a value of any type other than List<MatchCustomersEnum> makes the
            // cast throw.
            int count = 0;
            if (value != null)
            {
                count = ((System.Collections.Generic.List<MatchCustomersEnum>)value).Count;
            }

            return String.Format("Matching on {0} field{1}.", count, count != 1 ? "s" : String.Empty);
        }
    }
}
