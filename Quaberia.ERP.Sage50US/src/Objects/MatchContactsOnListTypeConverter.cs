/*
 * Shows a list of contact match fields in a property grid as a read-only summary such as "Matching
 * on 2 fields."
 */
using System;
using System.ComponentModel;

namespace Quaberia.ERP.Sage50US.Objects
{
    public class MatchContactsOnListTypeConverter : StringConverter
    {

        /// <summary>
        /// Returning false means typed text is never converted back into the list.
        /// </summary>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return false;
        }

        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture,
          object value, Type destType)
        {
            // A null value reads as 0 fields, and any value that is not a List<MatchContactsEnum>
            // makes the cast throw. One item gives "Matching on 1 field."
            int count = 0;
            if (value != null)
            {
                count = ((System.Collections.Generic.List<MatchContactsEnum>)value).Count;
            }

            return String.Format("Matching on {0} field{1}.", count, count != 1 ? "s" : String.Empty);
        }
    }
}
