/*
 * Base for importing company-style records (such as customers) into Sage 50 US. Connect loads
 * lookups for sales tax codes, ship-via methods, payment methods, accounts and employees.
 * InitialiseTask then checks the ID-generation settings, so both must run before any record is
 * handled. SetContacts pairs each incoming contact with an existing Sage contact or a newly added
 * one, and SetContact copies its non-null fields across, logging fields that are too long.
 * SetTerms builds payment terms from the incoming values, filling gaps from the existing Sage
 * terms. AutoGenerateCompanyId derives a free ID from the record name and asks the derived class's
 * CompanyExistsWithId which IDs are taken.
 */
using System;
using System.Text;
using System.Collections.Generic;
using Quaberia.Core.Objects;
using Quaberia.Core.Extensions;
using Quaberia.Core.Exceptions;

using Sage.Peachtree.API;

using Quaberia.ERP.Sage50US.Lookups;
using Quaberia.ERP.Sage50US.Helpers;
using Quaberia.ERP.Sage50US.Extensions;
using Quaberia.ERP.Sage50US.Objects.COM;
using Quaberia.ERP.Sage50US.Objects;

using Interop.PeachwServer;

namespace Quaberia.ERP.Sage50US.Tasks
{
    public abstract class BaseImportCompanyRuntime<Z, S> : BaseImportRuntime<Z, S>
        where Z : Objects.Company
        where S : Entity, ISaveableEntity
    {
        #region Destructor

        /// <summary>
        /// Releases the lookup references when the runtime is finalized.
        /// </summary>
        ~BaseImportCompanyRuntime()
        {
            this.m_SalesTaxCodeLookup = null;
            this.m_ShipViaLookup = null;
            this.m_PaymentMethodLookup = null;
            this.m_AccountLookup = null;
            this.m_EmployeeLookup = null;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Settings for building company IDs from names: a cleaning regex, the number of leading
        /// name characters, the number of numeric digits and an optional mask. InitialiseTask
        /// validates them.
        /// </summary>
        public CompanyIdGenerationSettings AutoGenerateAccountIdSettings { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// All five lookups are filled only after a successful base connection. If Connect fails
        /// they stay null, and SetContact's sales tax check and any derived code that uses them
        /// cannot run.
        /// </summary>
        public override bool Connect()
        {
            bool ret = base.Connect();

            if (ret)
            {
                this.m_SalesTaxCodeLookup = this.Connection.Company.SalesTaxCodeLookup();
                this.m_ShipViaLookup = this.Connection.Company.ShipViaLookup();
                this.m_PaymentMethodLookup = this.Connection.Company.PaymentMethodLookup();
                this.m_AccountLookup = this.Connection.Company.AccountLookup();
                this.m_EmployeeLookup = this.Connection.Company.EmployeeLookup();
            }

            return ret;
        }

        #endregion

        #region Initialise Task

        /// <summary>
        /// The base initialisation runs first. Invalid ID-generation settings then stop the task
        /// with a QuaberiaException that carries the validation message, before any record is
        /// imported.
        /// </summary>
        protected override void InitialiseTask()
        {
            base.InitialiseTask();

            string message;

            if (!this.AutoGenerateAccountIdSettings.Validate(out message))
                throw new QuaberiaException(message);
        }

        #endregion

        #region Contacts

        /// <summary>
        /// For each incoming contact, finds the Sage contact to update, or adds a new contact to
        /// sageCustomer, then copies the fields with SetContact. An existing contact matches if its
        /// key GUID string equals the incoming Key. Failing that, it matches if every field in
        /// matchFields is equal. With matchFields null or empty, only a key match is possible.
        /// </summary>
        internal void SetContacts(Sage.Peachtree.API.Customer sageCustomer, List<Objects.Contact> quaberiaContacts, ContactList sageContacts, List<MatchContactsEnum> matchFields)
        {
            foreach (Objects.Contact quaberiaContact in quaberiaContacts)
            {
                // Starts as true, so when sageContacts is empty the loop never runs and
                // sageContact stays null, which the check after the loop still treats as "add
                // new".
                bool isSet = true;
                Sage.Peachtree.API.Contact sageContact = null;

                foreach (Sage.Peachtree.API.Contact thisContact in sageContacts)
                {
                    // A key match wins at once and skips field matching. Example: an incoming Key
                    // equal to the contact's Guid.ToString() selects that contact even if every
                    // name field differs.
                    if (thisContact.Key.Guid.ToString() == quaberiaContact.Key)
                    {
                        sageContact = thisContact;
                        isSet = true;
                        break;
                    }

                    // Field matching is all-or-nothing. isSet is reset to true for each candidate
                    // and cleared by any one field that differs.
                    if (matchFields != null && matchFields.Count > 0)
                    {
                        isSet = true;

                        // An incoming Address of null compares as a null Zip. Comparison is
                        // ordinal string equality, so "Smith" and "smith" do not match.
                        foreach (MatchContactsEnum matchField in matchFields)
                        {
                            string contactValue = string.Empty;
                            string requestValue = string.Empty;

                            if (matchField == MatchContactsEnum.CompanyName)
                            {
                                contactValue = thisContact.CompanyName;
                                requestValue = quaberiaContact.CompanyName;
                            }
                            else if (matchField == MatchContactsEnum.Zip)
                            {
                                contactValue = thisContact.Address.Zip;
                                requestValue = quaberiaContact.Address != null ? quaberiaContact.Address.Zip : null;
                            }
                            else if (matchField == MatchContactsEnum.FirstName)
                            {
                                contactValue = thisContact.FirstName;
                                requestValue = quaberiaContact.FirstName;
                            }
                            else if (matchField == MatchContactsEnum.LastName)
                            {
                                contactValue = thisContact.LastName;
                                requestValue = quaberiaContact.LastName;
                            }
                            else if (matchField == MatchContactsEnum.Suffix)
                            {
                                contactValue = thisContact.Suffix;
                                requestValue = quaberiaContact.Suffix;
                            }
                            else if (matchField == MatchContactsEnum.Email)
                            {
                                contactValue = thisContact.Email;
                                requestValue = quaberiaContact.Email;
                            }

                            if (contactValue != requestValue)
                            {
                                isSet = false;
                            }
                        }

                        // The first candidate whose listed fields all agree is taken, and the
                        // later ones are not examined.
                        if (isSet)
                        {
                            sageContact = thisContact;
                            break;
                        }
                    }
                    else
                    {
                        // No matching fields found.
                        // Create a new instance.

                        isSet = false;
                    }
                }

                // No key or field match was found, so a new contact is created on the customer
                // rather than left unset.
                if (!isSet || sageContact == null)
                {
                    sageContact = sageCustomer.AddContact();
                }

                this.SetContact(quaberiaContact, sageContact);
            }
        }

        /// <summary>
        /// Copies each non-null incoming field onto the Sage contact, and only when it differs, so
        /// null means "leave as is". Length-checked fields (MiddleInitial at most 1, Address1 at
        /// most 50, State at most 2 characters) are logged as import errors and not written, and
        /// the rest of the contact is still applied. sageContact must be non-null whenever
        /// quaberiaContact is.
        /// </summary>
        internal void SetContact(Objects.Contact quaberiaContact, Sage.Peachtree.API.Contact sageContact)
        {
            if (quaberiaContact != null)
            {
                if (quaberiaContact.Prefix != null && quaberiaContact.Prefix != sageContact.Prefix)
                {
                    sageContact.Prefix = quaberiaContact.Prefix;
                }
                if (quaberiaContact.FirstName != null && quaberiaContact.FirstName != sageContact.FirstName)
                {
                    sageContact.FirstName = quaberiaContact.FirstName;
                }
                
                if (quaberiaContact.MiddleInitial != null && quaberiaContact.MiddleInitial != sageContact.MiddleInitial)
                {
                    // An empty string passes this check and clears the middle initial. Example:
                    // "AB" is logged as too long and the Sage value is kept.
                    if (quaberiaContact.MiddleInitial.Length > 1)
                    {
                        this.LogImportError(quaberiaContact,
                                new ImportMessage
                                {
                                    Type = ImportMessageTypeEnum.Error,
                                    Field = "MiddleInitial",
                                    Message = "The string entered is too long. It must not be longer than 1 character."
                                });
                    }
                    else
                    {
                        sageContact.MiddleInitial = quaberiaContact.MiddleInitial;
                    }
                }

                if (quaberiaContact.LastName != null && quaberiaContact.LastName != sageContact.LastName)
                {
                    sageContact.LastName = quaberiaContact.LastName;
                }
                if (quaberiaContact.Suffix != null && quaberiaContact.Suffix != sageContact.Suffix)
                {
                    sageContact.Suffix = quaberiaContact.Suffix;
                }
                if (quaberiaContact.CompanyName != null && quaberiaContact.CompanyName != sageContact.CompanyName)
                {
                    sageContact.CompanyName = quaberiaContact.CompanyName;
                }
                if (quaberiaContact.Title != null && quaberiaContact.Title != sageContact.Title)
                {
                    sageContact.Title = quaberiaContact.Title;
                }

                // Phone numbers update only entries already present in the Sage collection; see
                // SetNumber.
                this.SetNumbers(quaberiaContact, sageContact.PhoneNumbers);

                if (quaberiaContact.Email != null && quaberiaContact.Email != sageContact.Email)
                {
                    sageContact.Email = quaberiaContact.Email;
                }
                // Gender and NameToUseOnForms are nullable on the incoming side; only a value that
                // is present and different is copied.
                if (quaberiaContact.Gender != null && quaberiaContact.Gender != sageContact.Gender)
                {
                    sageContact.Gender = quaberiaContact.Gender.Value;
                }
                if (quaberiaContact.NameToUseOnForms != null && quaberiaContact.NameToUseOnForms != sageContact.NameToUseOnForms)
                {
                    sageContact.NameToUseOnForms = quaberiaContact.NameToUseOnForms.Value;
                }
                // Unlike the fields above, the address fields are overwritten whenever an address
                // is supplied. A null Address2, City, Zip or Country becomes an empty string and
                // clears the Sage value.
                if (quaberiaContact.Address != null)
                {
                    // A null Address1 or State is replaced by an empty string on the incoming
                    // object itself, so callers see the change, and the length check below can
                    // then run without a null check.
                    if (quaberiaContact.Address.Address1 == null)
                    {
                        quaberiaContact.Address.Address1 = string.Empty;
                    }
                    if (quaberiaContact.Address.Address1.Length > 50)
                    {
                        this.LogImportError(quaberiaContact, 
                                new ImportMessage
                                {
                                    Type = ImportMessageTypeEnum.Error,
                                    Field = "Address1",
                                    Message = "The string entered is too long. It must not be longer than 50 characters."
                                });
                    }
                    else
                    {
                        sageContact.Address.Address1 = quaberiaContact.Address.Address1;
                    }

                    sageContact.Address.Address2 = quaberiaContact.Address.Address2 != null ? quaberiaContact.Address.Address2 : string.Empty;
                    sageContact.Address.City = quaberiaContact.Address.City != null ? quaberiaContact.Address.City : string.Empty;

                    if (quaberiaContact.Address.State == null)
                    {
                        quaberiaContact.Address.State = string.Empty;
                    }
                    if (quaberiaContact.Address.State.Length > 2)
                    {
                        this.LogImportError(quaberiaContact, 
                                new ImportMessage
                                {
                                    Type = ImportMessageTypeEnum.Error,
                                    Field = "State",
                                    Message = "The string entered is too long. It must not be longer than 2 characters."
                                });
                    }
                    else
                    {
                        sageContact.Address.State = quaberiaContact.Address.State;
                    }

                    sageContact.Address.Zip = quaberiaContact.Address.Zip != null ? quaberiaContact.Address.Zip : string.Empty;
                    sageContact.Address.Country = quaberiaContact.Address.Country != null ? quaberiaContact.Address.Country : string.Empty;

                    // The sales tax code is written only if the lookup finds it by ID. An unknown
                    // code is logged as "Record not found" and the existing code is kept.
                    if (quaberiaContact.Address.SalesTaxCode != null && quaberiaContact.Address.SalesTaxCode != sageContact.Address.SalesTaxCode)
                    {
                        SalesTaxCodeLookupResult result = this.m_SalesTaxCodeLookup.FromField("ID", quaberiaContact.Address.SalesTaxCode);
                        if (result.HasValue)
                        {
                            sageContact.Address.SalesTaxCode = quaberiaContact.Address.SalesTaxCode;
                        }
                        else
                        {
                            this.LogImportError(quaberiaContact, new ImportMessage { Type = ImportMessageTypeEnum.Error, Field = "SalesTaxCode", Message = "Record not found" });
                        }
                    }
                }
                if (quaberiaContact.Notes != null && quaberiaContact.Notes != sageContact.Notes)
                {
                    sageContact.Notes = quaberiaContact.Notes;
                }
            }
        }

        /// <summary>
        /// Maps Telephone1, Telephone2 and Fax to the Office, Alternate and Fax entries.
        /// </summary>
        private void SetNumbers(Quaberia.ERP.Sage50US.Objects.Contact quaberiaContact, Sage.Peachtree.API.PhoneNumberCollection phoneNumberCollection)
        {
            if (quaberiaContact != null)
            {
                this.SetNumber(Sage.Peachtree.API.PhoneNumberKind.Office, quaberiaContact.Telephone1, phoneNumberCollection);
                this.SetNumber(Sage.Peachtree.API.PhoneNumberKind.Alternate, quaberiaContact.Telephone2, phoneNumberCollection);
                this.SetNumber(Sage.Peachtree.API.PhoneNumberKind.Fax, quaberiaContact.Fax, phoneNumberCollection);
            }
        }

        /// <summary>
        /// Updates the first entry whose Key equals kind. A null value is skipped. If the
        /// collection has no entry of that kind, nothing is added and the value is dropped without
        /// notice.
        /// </summary>
        private void SetNumber(Sage.Peachtree.API.PhoneNumberKind kind, string value, Sage.Peachtree.API.PhoneNumberCollection phoneNumberCollection)
        {
            if (value != null)
            {
                foreach (Sage.Peachtree.API.PhoneNumber thisNumber in phoneNumberCollection)
                {
                    if (thisNumber.Key == kind)
                    {
                        if (value != thisNumber.Number)
                        {
                            thisNumber.Number = value;
                        }

                        break;
                    }
                }
            }
        }
        #endregion

        #region Terms

        /// <summary>
        /// Returns new payment terms built from the incoming values, or sageTerms unchanged when
        /// quaberiaTerms is null. Missing incoming values are first copied from sageTerms onto
        /// quaberiaTerms, so every .Value below is set. Example: only DueDays = 30 supplied means
        /// the other six values come from the current Sage terms.
        /// </summary>
        protected Sage.Peachtree.API.PaymentTerms SetTerms(Quaberia.ERP.Sage50US.Objects.PaymentTerms quaberiaTerms, Sage.Peachtree.API.PaymentTerms sageTerms)
        {
            Sage.Peachtree.API.PaymentTerms result = null;

            if (quaberiaTerms != null)
            {
                // Assign missing information.
                if (!quaberiaTerms.ChargeInterest.HasValue)    { quaberiaTerms.ChargeInterest = sageTerms.ChargeInterest;  }
                if (!quaberiaTerms.CreditLimit.HasValue)       { quaberiaTerms.CreditLimit = sageTerms.CreditLimit;        }
                if (!quaberiaTerms.DiscountDays.HasValue)      { quaberiaTerms.DiscountDays = sageTerms.DiscountDays;      }
                if (!quaberiaTerms.DiscountPercent.HasValue)   { quaberiaTerms.DiscountPercent = sageTerms.DiscountPercent;}
                if (!quaberiaTerms.DueDays.HasValue)           { quaberiaTerms.DueDays = sageTerms.DueDays;                }
                if (!quaberiaTerms.PaymentTimeFrame.HasValue)  { quaberiaTerms.PaymentTimeFrame = sageTerms.PaymentTimeFrame;}
                if (!quaberiaTerms.UseDiscounts.HasValue)      { quaberiaTerms.UseDiscounts = sageTerms.UseDiscounts;           }

                // The factory creates a fresh terms object instead of editing sageTerms; the
                // caller must assign the result back to the entity.
                result = this.Connection.Company.Factories.PaymentTermsFactory.Create(quaberiaTerms.PaymentTimeFrame.Value,
                                                                                        quaberiaTerms.DueDays.Value,
                                                                                        quaberiaTerms.UseDiscounts.Value,
                                                                                        quaberiaTerms.DiscountDays.Value,
                                                                                        quaberiaTerms.DiscountPercent.Value,
                                                                                        quaberiaTerms.CreditLimit.Value,
                                                                                        quaberiaTerms.ChargeInterest.Value);
            }
            else
            {
                result = sageTerms;
            }

            return result;
        }

        #endregion

        #region Internal Declarations

        /// <summary>
        /// Filled by Connect; SetContact needs it to validate sales tax codes.
        /// </summary>
        private SalesTaxCodeLookup m_SalesTaxCodeLookup = null;
        internal ShipViaLookup m_ShipViaLookup = null;
        internal PaymentMethodLookup m_PaymentMethodLookup = null;
        internal AccountLookup m_AccountLookup = null;
        internal EmployeeLookup m_EmployeeLookup = null;

        #endregion

        #region ID Generation

        /// <summary>
        /// Strips the characters *, ? and + from the name before it is used in an ID.
        /// </summary>
        private string CleanCompanyNameForId(string name)
        {
            StringBuilder sb = new StringBuilder(name);

            sb.Replace("*", string.Empty);
            sb.Replace("?", string.Empty);
            sb.Replace("+", string.Empty);
            
            return sb.ToString();
        }

        /// <summary>
        /// Builds an ID from the name: the configured regex removes its matches, then *, ? and +
        /// are stripped, and the result is trimmed and numbered by the overload below. A blank name
        /// cannot yield an ID and throws, quoting the external ID.
        /// </summary>
        private string GenerateCompanyId(string companyName, CompanyIdGenerationSettings companyIdGenerationSettings, string externalId)
        {
            if (string.IsNullOrWhiteSpace(companyName))
                throw new Exception($"Unable to import - No ID was provided and no name was present to auto generate the ID from. ExternalId {externalId}");

            companyName = companyIdGenerationSettings.Regex.Replace(companyName, string.Empty);
            companyName = this.CleanCompanyNameForId(companyName);

            // Cleaning can leave an empty name, in which case the ID is made of digits and mask
            // only.
            return GenerateCompanyId(companyName, companyIdGenerationSettings.AlphabeticLength, companyIdGenerationSettings.NumericLength, companyIdGenerationSettings.Mask);
        }

        /// <summary>
        /// Tries candidate IDs in order and returns the first one that CompanyExistsWithId reports
        /// as free. Example: name "Acme Corp", alphabeticCount 3, numericCount 2 gives prefix
        /// "Acm", and candidates "Acm01", "Acm02" up to "Acm99". If all are taken, the empty string
        /// is returned.
        /// </summary>
        private string GenerateCompanyId(string companyName, int alphabeticCount, int numericCount, string mask)
        {
            string result = string.Empty;
            // Names shorter than alphabeticCount are used whole.
            string alphabetic = (companyName.Length > alphabeticCount) ? companyName.Substring(0, alphabeticCount) : companyName;
            int max = 1;

            // max is the largest number with numericCount digits, e.g. 3 gives 999. A numericCount
            // of 10 or more exceeds Int32 and Convert.ToInt32 throws an OverflowException.
            if (numericCount > 0)
            {
                max = Convert.ToInt32(new string('9', numericCount));
            }

            // With numericCount 0, max stays 1 and the prefix alone is tried once, with no number
            // appended.
            for (int i = 1; i <= max; i++) 
            {
                string next = alphabetic;
                if (numericCount > 0)
                {
                    // Left-pads the counter with zeros to numericCount digits, e.g. i = 7 with 3
                    // digits gives "007".
                    next = next + new String('0', numericCount - i.ToString().Length) + i.ToString();
                }

                // The mask is applied to each full candidate, so the existence check below sees
                // the same ID that would be saved.
                if (!string.IsNullOrEmpty(mask))
                {
                    next = next.FormatWithMask(mask);
                }

                // Each candidate costs one existence query, so up to max queries run when the low
                // numbers are taken.
                if (!this.CompanyExistsWithId(next))
                {
                    result = next;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Tells whether the company already has a record with this ID; the derived class supplies
        /// the query for its entity type.
        /// </summary>
        protected abstract bool CompanyExistsWithId(string companyId);

        /// <summary>
        /// Uses AutoGenerateAccountIdSettings, which InitialiseTask has already validated.
        /// </summary>
        protected string AutoGenerateCompanyId(Z record)
        {
            string id = this.GenerateCompanyId(record.Name, this.AutoGenerateAccountIdSettings, record.ExternalId);

            return id;
        }
        #endregion
    }
}
