/*
 * One person's contact record: name parts, phones, email, gender and name-on-forms choices, a
 * nested address and notes. Errors in the address count as the contact's own, and the address hash
 * is folded into the contact hash.
 */
using System;

namespace Quaberia.ERP.Sage50USV2023_0.Objects
{
    [Serializable]
    public class Contact : BaseObject
    {
        public string Prefix { get; set; }
        public string FirstName { get; set; }
        public string MiddleInitial { get; set; }
        public string LastName { get; set; }
        public string Suffix { get; set; }
        public string CompanyName { get; set; }
        public string Title { get; set; }
        public string Telephone1 { get; set; }
        public string Telephone2 { get; set; }
        public string Fax { get; set; }
        public string Email { get; set; }
        public GenderEnum? Gender { get; set; }
        public NameToUseOnFormsEnum? NameToUseOnForms { get; set; }
        public Address Address { get; set; }
        public string Notes { get; set; }

        /// <summary>
        /// True when the contact itself or its nested address has import messages.
        /// </summary>
        public override bool HasErrors
        {
            get
            {
                return base.HasErrors || (Address != null && Address.HasErrors);
            }
        }

        /// <summary>
        /// Null strings count as empty and a null Address adds 0. For the two nullable enums, ?? 0
        /// yields the enum member with underlying value 0, so a missing value and that member hash
        /// the same.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode() + (Prefix ?? string.Empty).GetHashCode() + (FirstName ?? string.Empty).GetHashCode() + (MiddleInitial ?? string.Empty).GetHashCode() + (LastName ?? string.Empty).GetHashCode() +
                   (Suffix ?? string.Empty).GetHashCode() + (CompanyName ?? string.Empty).GetHashCode() + (Title ?? string.Empty).GetHashCode() + (Telephone1 ?? string.Empty).GetHashCode() +
                   (Telephone2 ?? string.Empty).GetHashCode() + (Fax ?? string.Empty).GetHashCode() + (Email ?? string.Empty).GetHashCode() + (Gender ?? 0).GetHashCode() +
                   (NameToUseOnForms ?? 0).GetHashCode() + (Address != null ? Address.GetHashCode() : 0) +
                   (Notes ?? string.Empty).GetHashCode();
        }
    }
}
