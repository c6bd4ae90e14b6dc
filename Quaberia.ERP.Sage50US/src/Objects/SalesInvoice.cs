/*
 * A sales invoice is a sales transaction with a customer, invoice type, due and ship dates, a
 * drop-ship flag and invoice lines. Errors in any line also mark the invoice as having errors. Its
 * hash adds the flag, lines, type and due date to the base hash. The line type adds an optional
 * sales tax type to a base line.
 */
using System;
using System.Collections.Generic;
using Quaberia.Core.Objects;
using Quaberia.Core.Properties;

namespace Quaberia.ERP.Sage50US.Objects
{
    [Serializable()]
    public class SalesInvoice : SalesTransaction
    {
        /// <summary>
        /// Starts with a new Customer and an empty line list, so neither is null unless it is
        /// replaced.
        /// </summary>
        public SalesInvoice()
        {
            this.Customer = new Customer();
            this.SalesInvoiceLines = new BaseObjectList<SalesInvoiceLine>();
        }
        /// <summary>
        /// A null line list counts as no error, because &amp;&amp; binds tighter than ||.
        /// </summary>
        public override bool HasErrors => base.HasErrors || this.SalesInvoiceLines != null && this.SalesInvoiceLines.HasErrors();

        public Customer Customer { get; set; }

        public bool? DropShop { get; set; }

        public BaseObjectList<SalesInvoiceLine> SalesInvoiceLines { get; set; }

        public SalesInvoiceType? InvoiceType { get; set; }

        public DateTime? DateDue { get; set; }

        public DateTime? ShipDate { get; set; }      

        public override int GetHashCode()
        {
            return base.GetHashCode()
                + this.DropShop.GetValueOrDefault().GetHashCode()
                + (this.SalesInvoiceLines?.GetHashCode() ?? 0)
                + this.InvoiceType.GetValueOrDefault().GetHashCode()
                + (this.DateDue ?? DateTime.MinValue).GetHashCode();
        }
    }

    /// <summary>
    /// A null SalesTaxType hashes the same as 0.
    /// </summary>
    [Serializable()]
    public class SalesInvoiceLine : Line
    {
        public int? SalesTaxType { get; set; }

        public override int GetHashCode()
        {
            return base.GetHashCode() + this.SalesTaxType.GetValueOrDefault().GetHashCode();
        }
    }
}
