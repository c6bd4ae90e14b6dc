/*
 * A currency record embedded in an expense. It has its own long Id rather than the shared base,
 * and its value fields are non-nullable, so they are always present.
 */
using Quaberia.SAAS.Workbook.Interfaces;

namespace Quaberia.SAAS.Workbook.Objects
{
    public class Currency
    {
        public long Id { get; set; }
		public string Name { get; set; }
		public string IsoCode { get; set; }
		public string CurrencyUnit { get; set; }
		public string CurrencyFraction { get; set; }
		public string CurrencyUnitPlural { get; set; }
		public string CurrencyFractionPlural { get; set; }
		public bool Blocked { get; set; }
		public bool ReportingCurrency { get; set; }
		public string Iso4127 { get; set; }
    }
}
