/*
 * Two read-only type converters that show a list of match fields as a count sentence instead of
 * its items.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;

namespace Quaberia.ERP.Sage50USV2023_0.Objects {
	public class MatchContactsOnListTypeConverter : StringConverter {

		/// <summary>
		/// No source type is accepted, string included, so the shown text can't be turned back into
		/// a list.
		/// </summary>
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) {
			return false;
		}

		/// <summary>
		/// Casts to the contacts list whatever destType is. A null value counts as 0 and gives
		/// "Matching on 0 fields.", while a one-item list gives "Matching on 1 field.". A value of
		/// any other type throws on the cast.
		/// </summary>
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType) {
			int count = 0;
			if (value != null) {
				count = ((List<MatchContactsEnum>)value).Count;
			}
			return string.Format("Matching on {0} field{1}.", count, count != 1 ? "s" : string.Empty);
		}
	}

	public class MatchCustomersOnListTypeConverter : StringConverter {

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) {
			return false;
		}

		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType) {
			int count = 0;
			if (value != null) {
				count = ((List<MatchCustomersEnum>)value).Count;
			}
			return string.Format("Matching on {0} field{1}.", count, count != 1 ? "s" : string.Empty);
		}
	}
} // namespace Quaberia.ERP.Sage50USV2023_0.Objects
