/*
 * Plain data holders for invoice dates and reference, for order and accounting currency codes with
 * an exchange rate, and for net and tax totals with base-prefixed counterparts.
 */
namespace Quaberia.SAAS.Brightpearl.Objects
{
    using System;
    using System.Xml.Serialization;

    public class Invoice
    {
        public DateTime? dueDate { get; set; }

        public string invoiceReference { get; set; }

        public DateTime? taxDate { get; set; }
    }

    public class OrderCurrency
    {
        public string accountingCurrencyCode { get; set; }

        public string orderCurrencyCode { get; set; }

        public Double? exchangeRate { get; set; }
    }

    public class TotalValue
    {
        public Double? net { get; set; }

        public Double? taxAmount { get; set; }

        public Double? baseNet { get; set; }

        public Double? baseTaxAmount { get; set; }
    }
}
