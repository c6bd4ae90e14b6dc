/*
 * Adds customer-only data to the shared company fields: prospect flag, bill-to and ship-to
 * contacts, sales and pricing details, credit status, email, web site and phone numbers. Errors in
 * either contact count as the customer's own, and the hash adds these fields to the company hash.
 */
using System;

namespace Quaberia.ERP.Sage50USV2023_0.Objects
{
    [Serializable]
    public class Customer : Company
    {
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

        /// <summary>
        /// The Company constructor runs first, so the custom field list, contact list and terms
        /// already exist; this adds the phone collection.
        /// </summary>
        public Customer() : base()
        {
            PhoneNumbers = new PhoneNumberCollection();
        }

        public override bool HasErrors
        {
            get
            {
                // Both contacts are optional; a null contact adds no errors.
                return base.HasErrors || (ShipToContact != null && ShipToContact.HasErrors) || (BillToContact != null && BillToContact.HasErrors);
            }
        }

        /// <summary>
        /// Also adds LastSavedAt, which the Company hash leaves out. Null dates hash as
        /// DateTime.MinValue, a null IsProspect as false and a null CreditStatus as the enum member
        /// with value 0.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode() + (IsProspect ?? false).GetHashCode() + (BillToContact != null ? BillToContact.GetHashCode() : 0) + (ShipToContact != null ? ShipToContact.GetHashCode() : 0) +
                   (CustomerSince ?? DateTime.MinValue).GetHashCode() + (LastStatementDate ?? DateTime.MinValue).GetHashCode() + (SalesRepresentativeReference ?? string.Empty).GetHashCode() +
                   (UsualSalesAccountReference ?? string.Empty).GetHashCode() + (OpenPurchaseOrderNumber ?? string.Empty).GetHashCode() + (ResaleNumber ?? string.Empty).GetHashCode() + (PriceLevel != null).GetHashCode() +
                   (CreditStatus ?? 0).GetHashCode() + (LastSavedAt ?? DateTime.MinValue).GetHashCode();
        }
    }
}
