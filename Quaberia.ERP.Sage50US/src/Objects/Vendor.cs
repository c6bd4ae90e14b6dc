/*
 * A vendor extends a company with four contacts (payments, shipments, mail-to and purchase
 * orders), plus purchasing, tax and 1099 settings. The constructor creates all four contacts, so
 * they start non-null. HasErrors also reports errors from any contact that is not null. The hash
 * adds every vendor field to the company hash, with each null value replaced by a default first. A
 * contact left null adds nothing to the hash and causes no error. Form1099Type uses an enum from
 * the Sage.Peachtree.API library.
 */
using System;
using Sage.Peachtree.API;
using Quaberia.Core.Objects;

namespace Quaberia.ERP.Sage50US.Objects
{
    [Serializable()]
    public class Vendor : Company
    {
        /// <summary>
        /// Each contact is checked only when it is non-null; because &amp;&amp; binds tighter than
        /// ||, a contact set to null counts as no error.
        /// </summary>
        public override bool HasErrors => base.HasErrors
            || this.PaymentsContact != null && this.PaymentsContact.HasErrors
            || this.ShipmentsContact != null && this.ShipmentsContact.HasErrors
            || this.MailToContact != null && this.MailToContact.HasErrors
            || this.PurchaseOrdersContact != null && this.PurchaseOrdersContact.HasErrors;

        public Contact PaymentsContact { get; set; }

        public Contact ShipmentsContact { get; set; }

        public Contact MailToContact { get; set; }

        public Contact PurchaseOrdersContact { get; set; }

        public DateTime? VendorSince { get; set; }

        public string PurchaseRepresentativeReference { get; set; }

        public string ExpenseAccountReference { get; set; }

        public VendorForm1099TypeEnum? Form1099Type { get; set; }

        public string Email { get; set; }

        public bool? IncludePurchaseRepresentativeOnEmailedForms { get; set; }

        public string TaxIDNumber { get; set; }

        public bool? UsingPaymentDefaults { get; set; }

        /// <summary>
        /// All four contacts are created here, so code that reads them does not meet null unless a
        /// caller sets one to null.
        /// </summary>
        public Vendor()
        {
            this.PaymentsContact = new Contact();
            this.ShipmentsContact = new Contact();
            this.MailToContact = new Contact();
            this.PurchaseOrdersContact = new Contact();
        }

        /// <summary>
        /// Email is part of this hash, so a change to it alone is detected. Unset 1099 type
        /// hashes as the enum's zero value.
        /// </summary>
        public override int GetHashCode()
        {
            // Each contact contributes its own hash, and a null contact adds 0. The sum does not
            // depend on which contact holds which value, so swapping two contacts leaves the hash
            // unchanged.
            return base.GetHashCode()
                + (this.PaymentsContact?.GetHashCode() ?? 0)
                + (this.ShipmentsContact?.GetHashCode() ?? 0)
                + (this.MailToContact?.GetHashCode() ?? 0)
                + (this.PurchaseOrdersContact?.GetHashCode() ?? 0)
                + (this.VendorSince ?? DateTime.MinValue).GetHashCode()
                + (this.PurchaseRepresentativeReference ?? string.Empty).GetHashCode()
                + (this.ExpenseAccountReference ?? string.Empty).GetHashCode()
                + this.Form1099Type.GetValueOrDefault().GetHashCode()
                + (this.Email ?? string.Empty).GetHashCode()
                + this.IncludePurchaseRepresentativeOnEmailedForms.GetValueOrDefault().GetHashCode()
                + (this.TaxIDNumber ?? string.Empty).GetHashCode()
                + this.UsingPaymentDefaults.GetValueOrDefault().GetHashCode();
        }
    }
}
