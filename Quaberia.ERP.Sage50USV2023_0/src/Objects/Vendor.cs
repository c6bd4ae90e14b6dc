/*
 * Extends Company with vendor data: four separate contacts, a vendor-since date, account and rep
 * references, a 1099 form type, email, tax id and two flags. The constructor creates all four
 * contacts empty. HasErrors is true if the base company or any contact reports errors, and
 * GetHashCode adds the contacts' hashes and the vendor's own fields to the base hash.
 */
using System;

namespace Quaberia.ERP.Sage50USV2023_0.Objects
{
    [Serializable]
    public class Vendor : Company 
    {
        #region Properties

        public Contact PaymentsContact { get; set; }

        public Contact ShipmentsContact { get; set; }

        public Contact MailToContact { get; set; }

        public Contact PurchaseOrdersContact { get; set; }

        /// <summary>
        /// Null means the date is not set; in the hash it counts as DateTime's default value.
        /// </summary>
        public DateTime? VendorSince { get; set; }

        public string PurchaseRepresentativeReference { get; set; }

        public string ExpenseAccountReference { get; set; }

        /// <summary>
        /// When null, this hashes as the enum's zero value, the same as a type explicitly set to
        /// that member.
        /// </summary>
        public VendorForm1099TypeEnum? Form1099Type { get; set; }

        public string Email { get; set; }

        public bool? IncludePurchaseRepresentativeOnEmailedForms { get; set; }

        public string TaxIDNumber { get; set; }

        public bool? UsingPaymentDefaults { get; set; }

        #endregion

        #region Constructors

        public Vendor() {
            // Each contact is its own instance, so editing one does not change the others.
            this.PaymentsContact = new Contact();
            this.ShipmentsContact = new Contact();
            this.MailToContact = new Contact();
            this.PurchaseOrdersContact = new Contact();
        }

        #endregion

        #region Methods 

        #endregion

        public override bool HasErrors {
            get
            {
                // A null contact is treated as error-free rather than failing, so HasErrors stays
                // safe to read after a contact is cleared.
                return base.HasErrors ||
                    (PaymentsContact != null ? PaymentsContact.HasErrors : false) ||
                    (ShipmentsContact != null ? ShipmentsContact.HasErrors : false) || 
                    (MailToContact != null ? MailToContact.HasErrors : false) || 
                    (PurchaseOrdersContact != null ? PurchaseOrdersContact.HasErrors : false);
            }
        }

        /// <summary>
        /// Email is part of this sum, so an email-only change is detected.
        /// Summing is order-blind, so swapping two contacts gives the same total.
        /// </summary>
        public override int GetHashCode()
        {
            // A null contact adds 0, and null strings or flags hash like empty or false, so
            // clearing a value that was already empty or false does not change the total.
            return base.GetHashCode() + 
                (PaymentsContact != null ? PaymentsContact.GetHashCode() : 0) + 
                (ShipmentsContact != null ? ShipmentsContact.GetHashCode() : 0) + 
                (MailToContact != null ? MailToContact.GetHashCode() : 0) + 
                (PurchaseOrdersContact != null ? PurchaseOrdersContact.GetHashCode() : 0) + 
                VendorSince.GetValueOrDefault().GetHashCode() + 
                (PurchaseRepresentativeReference ?? string.Empty).GetHashCode() + 
                (ExpenseAccountReference ?? string.Empty).GetHashCode() + 
                Form1099Type.GetValueOrDefault().GetHashCode() + 
                (Email ?? string.Empty).GetHashCode() + 
                IncludePurchaseRepresentativeOnEmailedForms.GetValueOrDefault().GetHashCode() + 
                (TaxIDNumber ?? string.Empty).GetHashCode() + 
                UsingPaymentDefaults.GetValueOrDefault().GetHashCode();
        }

    }
}
