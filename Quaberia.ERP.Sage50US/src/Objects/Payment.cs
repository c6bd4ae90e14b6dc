/*
 * Represents a payment transaction built on BaseTransaction, with a vendor reference, date sent,
 * discount account, electronic identifier, funding account, a name-and-address block, memo,
 * method, a list of expense lines and a list of lines applied to invoices. The constructor starts
 * both lists empty, and MainAddress stays null until set. HasErrors combines the base
 * transaction's flag with both lists. GetHashCode adds each of these fields onto the base hash,
 * using 0 for any null nested object.
 */
using System;
using System.Xml.Serialization;

namespace Quaberia.ERP.Sage50US.Objects
{
    [Serializable]
    public class Payment : BaseTransaction
    {
        #region Properties
        public string VendorReference { get; set; }
        public DateTime? DateSent { get; set; }
        public string DiscountAccountReference { get; set; }
        public string ElectronicIdentifier { get; set; }
        public string FundingAccount { get; set; }
        public NameAndAddress MainAddress { get; set; }
        public string Memo { get; set; }
        public string PaymentMethod { get; set; }
        public BaseObjectList<PaymentExpenseLine> PaymentExpenseLines { get; set; }
        public BaseObjectList<PaymentInvoiceLine> PaymentInvoiceLines { get; set; }
        #endregion

        public Payment()
        {
            this.PaymentExpenseLines = new BaseObjectList<PaymentExpenseLine>();
            this.PaymentInvoiceLines = new BaseObjectList<PaymentInvoiceLine>();
        }

        public override bool HasErrors
        {
            // An error in either line list marks the whole payment as having errors, and a null
            // list is skipped.
            get { return base.HasErrors || (this.PaymentExpenseLines != null && this.PaymentExpenseLines.HasErrors()) || (this.PaymentInvoiceLines != null && this.PaymentInvoiceLines.HasErrors()); }
        }

        public override int GetHashCode()
        {
            // Each line list adds its own hash, so the payment's hash depends on its lines as well
            // as its header fields.
            return base.GetHashCode() +
                (this.VendorReference ?? string.Empty).GetHashCode() +
                (this.DateSent ?? DateTime.MinValue).GetHashCode() +
                (this.DiscountAccountReference ?? string.Empty).GetHashCode() +
                (this.ElectronicIdentifier ?? string.Empty).GetHashCode() +
                (this.FundingAccount ?? string.Empty).GetHashCode() +
                (this.MainAddress != null ? MainAddress.GetHashCode() : 0) +
                (this.Memo ?? string.Empty).GetHashCode() +
                (this.PaymentMethod ?? string.Empty).GetHashCode() +
                (this.PaymentExpenseLines != null ? this.PaymentExpenseLines.GetHashCode() : 0) +
                (this.PaymentInvoiceLines != null ? this.PaymentInvoiceLines.GetHashCode() : 0);
        }
    }
}
