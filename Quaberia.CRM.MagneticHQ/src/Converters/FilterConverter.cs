/*
 * Reuses the core ListConverter for lists of Filter settings, setting its Label to "filter".
 */
using Quaberia.CRM.MagneticHQ.Settings;
using Quaberia.Core.TypeConverters;

namespace Quaberia.CRM.MagneticHQ.Converters
{
	public class FilterConverter : ListConverter<Filter>
	{
		public FilterConverter()
		{
			this.Label = "filter";
		}
	}
}
