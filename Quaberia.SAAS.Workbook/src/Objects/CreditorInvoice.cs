/*
 * The vendor invoice that the import task serialises whole, lines included. Its header value
 * fields are non-nullable, so they are always sent, as zero or default when unset.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Quaberia.SAAS.Workbook.Interfaces;

namespace Quaberia.SAAS.Workbook.Objects
{
    public class CreditorInvoice : BaseWorkbookObject
    {
        public int CompanyId { get; set; }
		public int CreditorId { get; set; }
		public int CurrencyId { get; set; }
		public DateTime InvoiceDate { get; set; }
		public string InvoiceNumber { get; set; }
		public decimal TotalCurrencyAmount { get; set; }
		public List<CreditorInvoiceLine> CreditorInvoiceLines { get; set; }
    }
}
