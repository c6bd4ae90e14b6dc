/*
 * Represents a receipt transaction built on BaseTransaction, with customer, discount account and
 * sales-rep references, a receipt number, sales tax amount and code, a deposit ticket id, a
 * name-and-address block, a payment method, and separate lists of sales lines and invoice lines.
 * The constructor starts both lists empty, and MainAddress stays null until set. HasErrors
 * combines the base flag with both lists. GetHashCode adds these fields onto the base hash, with
 * nulls mapped to empty strings or 0.
 */
using System;
using System.Xml.Serialization;

namespace Quaberia.ERP.Sage50US.Objects
{
    [Serializable]
    public class Receipt : BaseTransaction
    {
        #region Properties
        public string CustomerReference { get; set; }
        public string DiscountAccountReference { get; set; }
        public string SalesRepresentativeReference { get; set; }
        public string ReceiptNumber { get; set; }
        public decimal? SalesTaxAmount { get; set; }
        public string SalesTaxCodeReference { get; set; }
        public string DepositTicketID { get; set; }
        public NameAndAddress MainAddress { get; set; }
        public string PaymentMethod { get; set; }
        public BaseObjectList<ReceiptSalesLine> ReceiptSalesLines { get; set; }
        public BaseObjectList<ReceiptInvoiceLine> ReceiptInvoiceLines { get; set; }

        /// <summary>
        /// XmlIgnore keeps PostOrder out of the serialized XML, so its value exists only in memory
        /// and does not survive a serialize-deserialize round trip. GetHashCode does not include it
        /// either.
        /// </summary>
        [XmlIgnore]
        public long PostOrder { get; set; }
        #endregion

        public Receipt()
        {
            this.ReceiptSalesLines = new BaseObjectList<ReceiptSalesLine>();
            this.ReceiptInvoiceLines = new BaseObjectList<ReceiptInvoiceLine>();
        }

        public override bool HasErrors
        {
            // A null line list is skipped, and an error in any line of either list marks the whole
            // receipt.
            get { return base.HasErrors || (this.ReceiptSalesLines != null && this.ReceiptSalesLines.HasErrors()) || (this.ReceiptInvoiceLines != null && this.ReceiptInvoiceLines.HasErrors()); }
        }

        public override int GetHashCode()
        {
            return base.GetHashCode() +
                (this.CustomerReference ?? string.Empty).GetHashCode() +
                (this.DiscountAccountReference ?? string.Empty).GetHashCode() +
                (this.SalesRepresentativeReference ?? string.Empty).GetHashCode() +
                (this.ReceiptNumber ?? string.Empty).GetHashCode() +
                (this.SalesTaxAmount ?? 0).GetHashCode() +
                (this.SalesTaxCodeReference ?? string.Empty).GetHashCode() +
                (this.DepositTicketID ?? string.Empty).GetHashCode() +
                (this.MainAddress != null ? MainAddress.GetHashCode() : 0) +
                (this.PaymentMethod ?? string.Empty).GetHashCode() +
                (this.ReceiptSalesLines != null ? this.ReceiptSalesLines.GetHashCode() : 0) +
                (this.ReceiptInvoiceLines != null? this.ReceiptInvoiceLines.GetHashCode() : 0);
        }
    }
}
