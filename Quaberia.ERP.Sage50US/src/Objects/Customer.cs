/*
 * Extends Company with customer data: a prospect flag, bill-to and ship-to contacts, history
 * dates, account and sales-rep references, a purchase order and resale number, price level, credit
 * status, email, web address and a phone-number collection. Company's constructor runs first, then
 * PhoneNumbers is set to an empty collection, and both contacts stay null until assigned.
 * HasErrors chains Company's check with the checks of the two contacts. GetHashCode adds a set of
 * customer fields onto Company's hash, including LastSavedAt, which Company itself does not hash.
 */
using System;
using Sage.Peachtree.API;

namespace Quaberia.ERP.Sage50US.Objects
{
    [Serializable]
    public class Customer : Company
    {
        #region Properties
        public bool? IsProspect { get; set; }
        public Contact BillToContact { get; set; }
        public Contact ShipToContact { get; set; }
        public DateTime? CustomerSince { get; set; }
        public decimal? AverageDaysToPayInvoices { get; set; }
        public DateTime? LastStatementDate { get; set; }
        public string SalesRepresentativeReference { get; set; }
        public string UsualSalesAccountReference { get; set; }
        public string OpenPurchaseOrderNumber { get; set; }
        public string ResaleNumber { get; set; }
        public string PriceLevel { get; set; }
        public CustomerCreditStatusEnum? CreditStatus { get; set; }
        public string Email { get; set; }
        public string WebSiteURL { get; set; }
        public PhoneNumberCollection PhoneNumbers { get; set; }
        #endregion

        /// <summary>
        /// When this body runs, CustomFields, Contacts and Terms already hold the objects Company's
        /// constructor created.
        /// </summary>
        public Customer()
        {
            this.PhoneNumbers = new PhoneNumberCollection();
        }

        public override bool HasErrors
        {
            // A null contact counts as error-free. An error in either contact makes the whole
            // customer report errors.
            get { return base.HasErrors || (this.ShipToContact != null ? ShipToContact.HasErrors : false) || (this.BillToContact != null ? BillToContact.HasErrors : false); }
        }

        public override int GetHashCode()
        {
            // Contacts are hashed through Contact.GetHashCode, so changing a bill-to phone number
            // changes the customer's hash. A null contact or date adds the fixed default 0 or
            // DateTime.MinValue instead.
            return base.GetHashCode() +
                (this.IsProspect ?? false).GetHashCode() +
                (this.BillToContact != null ? this.BillToContact.GetHashCode() : 0) +
                (this.ShipToContact != null ? this.ShipToContact.GetHashCode() : 0) +
                (this.CustomerSince ?? DateTime.MinValue).GetHashCode() +
                (this.LastStatementDate ?? DateTime.MinValue).GetHashCode() +
                (this.SalesRepresentativeReference ?? string.Empty).GetHashCode() +
                (this.UsualSalesAccountReference ?? string.Empty).GetHashCode() +
                (this.OpenPurchaseOrderNumber ?? string.Empty).GetHashCode() +
                (this.ResaleNumber ?? string.Empty).GetHashCode() +
                (this.PriceLevel != null).GetHashCode() +
                (this.CreditStatus ?? 0).GetHashCode() +
                (this.LastSavedAt ?? DateTime.MinValue).GetHashCode();
        }
    }
}
