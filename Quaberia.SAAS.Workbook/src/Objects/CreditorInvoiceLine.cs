/*
 * One invoice line. Every member except ActivityVATId is nullable, so a body serialised with nulls
 * ignored carries only the fields left set. ActivityVATId is always sent, as 0 when unset, and
 * this is how the import task sends partial line updates.
 */
using Quaberia.SAAS.Workbook.Interfaces;

namespace Quaberia.SAAS.Workbook.Objects
{
    public class CreditorInvoiceLine : BaseWorkbookObject
    {
        public int? AccountId { get; set; }
        public int ActivityVATId { get; set; }
        public string Comment { get; set; }
        public int? CompanyId { get; set; }
        public int? CreditorVATId { get; set; }
        public int? LineType { get; set; }
        public decimal? NetAmount { get; set; }
        public decimal? NetCurrencyAmount { get; set; }
        public decimal? OriginalCurrencyNetAmount { get; set; }
        public decimal? OrigninalNetAmount { get; set; }
        public decimal? SaleAmount { get; set; }
        public decimal? SaleCurrencyAmount { get; set; }
        public decimal? VATAmount { get; set; }
        public decimal? VATCurrencyAmount { get; set; }
        public decimal? VATRate { get; set; }
    }
}
