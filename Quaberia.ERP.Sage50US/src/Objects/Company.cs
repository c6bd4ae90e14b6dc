/*
 * Holds the fields shared by trading-party records such as Customer, which derives from it and
 * adds its own. The constructor gives every instance empty custom-field and contact lists and a
 * default PaymentTerms, so derived constructors and callers start with these members already set.
 * HasErrors combines the base object's flag with the flags of those three nested members.
 * GetHashCode adds hashes of the party's fields onto the base hash, first mapping each null to an
 * empty string, false or DateTime.MinValue, so a missing value hashes like its default.
 */
using System;
using System.Xml.Serialization;

namespace Quaberia.ERP.Sage50US.Objects
{
    [Serializable]
    public abstract class Company : BaseObject
    {
        #region Properties
        public string Id { get; set; }
        public string Name { get; set; }
        public bool? IsInactive { get; set; }
        public string AccountNumber { get; set; }
        public string Category { get; set; }
        public decimal Balance { get; set; }
        public BaseObjectList<CustomField> CustomFields { get; set; }
        public BaseObjectList<Contact> Contacts { get; set; }
        public DateTime? LastInvoiceDate { get; set; }
        public decimal LastInvoiceAmount { get; set; }
        public DateTime? LastPaymentDate { get; set; }
        public decimal LastPaymentAmount { get; set; }
        public string ShipVia { get; set; }
        public bool? UseEmailToDeliverForms { get; set; }
        public bool? ReplaceInventoryItemIDWithUPC { get; set; }
        public bool? ReplaceInventoryItemIDWithPartNumber { get; set; }

        public string PaymentMethod { get; set; }
        public string CashAccountReference { get; set; }
        public PaymentTerms Terms { get; set; }
        public DateTime? LastSavedAt { get; set; }
        #endregion

        /// <summary>
        /// Runs before any derived constructor, so Customer's constructor finds CustomFields,
        /// Contacts and Terms already filled. The public setters can still set them to null later,
        /// and HasErrors allows for that.
        /// </summary>
        public Company()
        {
            this.CustomFields = new BaseObjectList<CustomField>();
            this.Contacts = new BaseObjectList<Contact>();
            this.Terms = new PaymentTerms();
        }

        public override bool HasErrors
        {
            // True when the base object or any of CustomFields, Contacts or Terms reports errors,
            // and a null member counts as error-free. Evaluation stops at the first true operand,
            // so later members are not checked once one fails.
            get { return base.HasErrors || (this.CustomFields != null && this.CustomFields.HasErrors()) || (this.Contacts != null && this.Contacts.HasErrors()) || (this.Terms != null ? this.Terms.HasErrors : false); }
        }

        /// <summary>
        /// A null string and an empty one add the same amount, as do a null IsInactive and false.
        /// Terms adds PaymentTerms' own field-based hash, so editing a term changes this hash. The
        /// terms are summed as ints, so a large total wraps around instead of throwing unless the
        /// build turns on overflow checking.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode() +
                (this.Id ?? string.Empty).GetHashCode() +
                (this.Name ?? string.Empty).GetHashCode() +
                (this.IsInactive ?? false).GetHashCode() +
                (this.AccountNumber ?? string.Empty).GetHashCode() +
                (this.Category ?? string.Empty).GetHashCode() +
                this.Balance.GetHashCode() +
                this.CustomFields.GetHashCode() +
                this.Contacts.GetHashCode() +
                (this.LastInvoiceDate ?? DateTime.MinValue).GetHashCode() +
                this.LastInvoiceAmount.GetHashCode() +
                (this.LastPaymentDate ?? DateTime.MinValue).GetHashCode() +
                this.LastPaymentAmount.GetHashCode() +
                (this.ShipVia ?? string.Empty).GetHashCode() +
                (this.UseEmailToDeliverForms ?? false).GetHashCode() +
                (this.ReplaceInventoryItemIDWithUPC ?? false).GetHashCode() +
                (this.ReplaceInventoryItemIDWithPartNumber ?? false).GetHashCode() +
                (this.PaymentMethod ?? string.Empty).GetHashCode() +
                (this.CashAccountReference ?? string.Empty).GetHashCode() +
                this.Terms.GetHashCode();
        }
    }
}
