/*
 * Common base for trading partners such as Customer: identity, balance, last invoice and payment,
 * delivery and payment defaults, custom fields, contacts and payment terms. The constructor
 * creates the two lists and the terms object, HasErrors rolls up errors from all three, and
 * GetHashCode adds the fields into one value.
 */
using System;

namespace Quaberia.ERP.Sage50USV2023_0.Objects
{
    [Serializable]
    public abstract class Company : BaseObject
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public bool? IsInactive { get; set; }
        public string AccountNumber { get; set; }
        public string Category { get; set; }
        /// <summary>
        /// Non-nullable, so an unset balance reads as 0 and cannot be told apart from a real zero;
        /// the same holds for LastInvoiceAmount and LastPaymentAmount.
        /// </summary>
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

        /// <summary>
        /// Creating the lists and terms here means a new object starts with empty collections and
        /// default terms rather than nulls.
        /// </summary>
        public Company() : base()
        {
            CustomFields = new BaseObjectList<CustomField>();
            Contacts = new BaseObjectList<Contact>();
            Terms = new PaymentTerms();
        }

        public override bool HasErrors
        {
            get
            {
                // Errors in any custom field, contact or the terms object count as errors of the
                // company.
                return base.HasErrors || (CustomFields != null && CustomFields.HasErrors()) || (Contacts != null && Contacts.HasErrors()) || (Terms != null && Terms.HasErrors);
            }
        }

        /// <summary>
        /// CustomFields, Contacts and Terms are dereferenced directly, so they must be non-null
        /// when this runs; the constructor sets them. The two lists use the order-sensitive list
        /// hash, so reordering contacts changes the result, and null flags hash as false.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode() + (Id ?? string.Empty).GetHashCode() + (Name ?? string.Empty).GetHashCode() + (IsInactive.HasValue ? (bool) IsInactive : false).GetHashCode() +
                   (AccountNumber ?? string.Empty).GetHashCode() + (Category ?? string.Empty).GetHashCode() +
                   (Balance).GetHashCode() + (CustomFields).GetHashCode() +
                   (Contacts).GetHashCode() + (LastInvoiceDate.HasValue ? LastInvoiceDate.Value : DateTime.MinValue).GetHashCode() +
                   (LastInvoiceAmount).GetHashCode() + (LastPaymentDate.HasValue ? LastPaymentDate.Value : DateTime.MinValue).GetHashCode() +
                   (LastPaymentAmount).GetHashCode() + (ShipVia ?? string.Empty).GetHashCode() + (UseEmailToDeliverForms.HasValue ? (bool) UseEmailToDeliverForms : false).GetHashCode() +
                   (ReplaceInventoryItemIDWithUPC.HasValue ? (bool) ReplaceInventoryItemIDWithUPC : false).GetHashCode() + (ReplaceInventoryItemIDWithPartNumber.HasValue ? (bool) ReplaceInventoryItemIDWithPartNumber : false).GetHashCode() + (PaymentMethod ?? string.Empty).GetHashCode() +
                   (CashAccountReference ?? string.Empty).GetHashCode() + Terms.GetHashCode();
        }
    }
}
