/*
 * Describes a person attached to a record: name parts, company and title, two phones, fax, email,
 * gender, which name to print on forms, a postal Address and notes. HasErrors adds the Address's
 * error state to the base flag. GetHashCode sums the hashes of all fifteen properties, replacing
 * null strings with empty ones, null enums with the value numbered 0 and a null Address with 0.
 */
using System;
using Sage.Peachtree.API;

namespace Quaberia.ERP.Sage50US.Objects
{
    [Serializable]
    public class Contact : BaseObject
    {
        #region Properties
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
        #endregion
        #region Address Methods
        public override bool HasErrors
        {
            // A missing Address is treated as having no errors.
            get { return base.HasErrors || (Address != null ? Address.HasErrors : false); }
        }

        public override int GetHashCode()
        {
            // Because of (Gender ?? 0), an unset Gender hashes the same as the Gender member
            // numbered 0, and NameToUseOnForms works the same way.
            return base.GetHashCode() +
                (this.Prefix ?? string.Empty).GetHashCode() +
                (this.FirstName ?? string.Empty).GetHashCode() +
                (this.MiddleInitial ?? string.Empty).GetHashCode() +
                (this.LastName ?? string.Empty).GetHashCode() +
                (this.Suffix ?? string.Empty).GetHashCode() +

                (this.CompanyName ?? string.Empty).GetHashCode() +
                (this.Title ?? string.Empty).GetHashCode() +

                (this.Telephone1 ?? string.Empty).GetHashCode() +
                (this.Telephone2 ?? string.Empty).GetHashCode() +
                (this.Fax ?? string.Empty).GetHashCode() +
                (this.Email ?? string.Empty).GetHashCode() +

                (this.Gender ?? 0).GetHashCode() +
                (this.NameToUseOnForms ?? 0).GetHashCode() +
                (this.Address != null ? this.Address.GetHashCode() : 0) +
                (this.Notes ?? string.Empty).GetHashCode();
        }
        #endregion
    }
}
