/*
 * Type converter for MatchFieldsEnum built on the core ListConverter, with its label text set in
 * the constructor.
 */
using Quaberia.Core.TypeConverters;

namespace Quaberia.SAAS.QuickBooksOnline.Objects
{
	public class MatchFieldsListTypeConverter : ListConverter<MatchFieldsEnum>
	{
		#region Constructors

		public MatchFieldsListTypeConverter()
		{
			this.Label = "match field";
		}

		#endregion
	}
}
