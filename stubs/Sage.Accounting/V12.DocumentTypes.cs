// Stand-in for the Sage 200 SDK (Sage.Accounting): the sales document type names of the SDK versions that the
// parts call (Order, DocTypeSalesOrder, EnumSOPDocumentTypeSalesOrder, ...) name one stored type each; a
// document's type compares equal to each name of its type.
using System.Linq;

namespace Sage.Accounting.SOP
{
	/// <summary>The names of one sales document type.</summary>
	public static class SOPDocumentTypes
	{
		private static readonly SOPDocumentTypeEnum[][] Names =
		{
			new[] { SOPDocumentTypeEnum.EnumSOPDocumentTypeSalesOrder, SOPDocumentTypeEnum.DocTypeSalesOrder, SOPDocumentTypeEnum.Order, SOPDocumentTypeEnum.SalesOrder },
			new[] { SOPDocumentTypeEnum.EnumSOPDocumentTypeSalesReturn, SOPDocumentTypeEnum.EnumSOPDocumentTypeReturn, SOPDocumentTypeEnum.DocTypeReturn, SOPDocumentTypeEnum.Return },
			new[] { SOPDocumentTypeEnum.EnumSOPDocumentTypeSalesQuotation, SOPDocumentTypeEnum.Quote },
			new[] { SOPDocumentTypeEnum.EnumSOPDocumentTypeSalesProForma, SOPDocumentTypeEnum.Proforma },
		};

		/// <summary>Whether two type values name the same type.</summary>
		public static bool Same(long a, long b)
		{
			return a == b || Names.Any(names => names.Any(n => (long)n == a) && names.Any(n => (long)n == b));
		}
	}
}
