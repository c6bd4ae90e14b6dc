/*
 * Shared import logic for company records. After connecting it loads several Sage lookups, and
 * before the task runs it validates the ID generation settings. Derived importers get helpers that
 * merge contacts, phone numbers and payment terms into Sage entities, and one that builds an
 * unused company ID. Contacts are matched by key or by chosen fields, and in most places only
 * non-null input values overwrite Sage values. ID generation asks the derived class through
 * CompanyExistsWithId whether each candidate is taken, so the concrete importer decides what
 * counts as existing.
 */
namespace Quaberia.ERP.Sage50USV2023_0.Tasks
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.IO;
    using System.Text;

    using Quaberia.Core.Exceptions;
    using Quaberia.Core.Extensions;
    using Quaberia.ERP.Sage50USV2023_0.Extensions;
    using Quaberia.ERP.Sage50USV2023_0.Helpers;
    using Quaberia.ERP.Sage50USV2023_0.Lookups;
    using Quaberia.ERP.Sage50USV2023_0.Objects;
    using Quaberia.ERP.Sage50USV2023_0.Objects.COM;

    using Interop.PeachwServer;

    using Sage.Peachtree.API;
    using Sage.Peachtree.API.Collections.Generic;
    using StringExtensions = Quaberia.Core.Extensions.StringExtensions;
    using PhoneNumberCollection = Sage.Peachtree.API.PhoneNumberCollection;
    using PhoneNumberKind = Sage.Peachtree.API.PhoneNumberKind;
    using PhoneNumber = Sage.Peachtree.API.PhoneNumber;

    public abstract class BaseImportCompanyRuntime<Z, S> : BaseImportRuntime<Z, S>
        where Z : Objects.Company
        where S : Entity, ISaveableEntity
    {
        #region Fields

        /// <summary>
        /// SetContact uses this to check that an address sales tax code exists; it stays null until
        /// Connect succeeds, so SetContact must not run before then.
        /// </summary>
        SalesTaxCodeLookup m_SalesTaxCodeLookup = null;
        internal ShipViaLookup m_ShipViaLookup = null;
        internal PaymentMethodLookup m_PaymentMethodLookup = null;
        internal AccountLookup m_AccountLookup = null;
        internal EmployeeLookup m_EmployeeLookup = null;

        #endregion

        #region Properties

        /// <summary>
        /// This must be set before InitialiseTask runs, since it is validated there and later read
        /// by AutoGenerateCompanyId.
        /// </summary>
        public CompanyIdGenerationSettings AutoGenerateAccountIdSettings { get; set; }
        
        #endregion

        #region Finalisers

        ~BaseImportCompanyRuntime()
        {
            m_SalesTaxCodeLookup = null;
            m_ShipViaLookup = null;
            m_PaymentMethodLookup = null;
            m_AccountLookup = null;
            m_EmployeeLookup = null;
        }

        #endregion

        #region Methods

        public override bool Connect()
        {
            var success = base.Connect();

            if (success)
            {
                // The lookups are created only when the inherited connect succeeds, because they
                // all come from Connection.Company.
                m_SalesTaxCodeLookup = ((Sage.Peachtree.API.Company)this.Connection.Company).SalesTaxCodeLookup();
                m_ShipViaLookup = ((Sage.Peachtree.API.Company)this.Connection.Company).ShipViaLookup();
                m_PaymentMethodLookup = ((Sage.Peachtree.API.Company)this.Connection.Company).PaymentMethodLookup();
                m_AccountLookup = ((Sage.Peachtree.API.Company)this.Connection.Company).AccountLookup();
                m_EmployeeLookup = ((Sage.Peachtree.API.Company)this.Connection.Company).EmployeeLookup();
            }

            return success;
        }

        protected override void InitialiseTask()
        {
            // Base initialisation runs first; invalid ID generation settings then stop the task
            // with a QuaberiaException that carries the reason from Validate.
            base.InitialiseTask();

            string failReason;
            if (!AutoGenerateAccountIdSettings.Validate(out failReason))
            {
                throw new QuaberiaException(failReason);
            }
        }

        /// <summary>
        /// Reports whether an ID is already used; the ID generator calls it once for each candidate
        /// until it returns false.
        /// </summary>
        protected abstract  bool CompanyExistsWithId(string companyId);

        /// <summary>
        /// Merges each input contact into the customer. A Sage contact whose key GUID text equals
        /// the input Key is taken first. Otherwise, when matchFields is non-empty, the first Sage
        /// contact whose listed fields all equal the input values is used. Nothing marks a Sage
        /// contact as taken, so two input contacts can resolve to the same one.
        /// </summary>
        internal void SetContacts(Sage.Peachtree.API.Customer sageCustomer, List<Objects.Contact> quaberiaContacts, ContactList sageContacts, List<MatchContactsEnum> matchFields)
        {
            foreach (Objects.Contact quaberiaContact in quaberiaContacts)
            {
                var isMatch = true;

                Sage.Peachtree.API.Contact sageContact = null;

                foreach(Sage.Peachtree.API.Contact tempContact in sageContacts)
                {
                    // The GUID's default string form is compared exactly, so the input Key must
                    // use that same format and letter case to match.
                    if(tempContact.Key.Guid.ToString() == quaberiaContact.Key)
                    {
                        sageContact = tempContact;
                        break;
                    }

                    // With null or empty matchFields only the key check applies, and a contact
                    // that fails it is passed over.
                    if(matchFields != null && matchFields.Count > 0)
                    {
                        // isMatch is reset for each candidate so that a failure on an earlier Sage
                        // contact does not carry over.
                        isMatch = true;

                        foreach(MatchContactsEnum fieldToMatch in matchFields)
                        {
                            string sageValue = String.Empty;
                            string quaberiaValue = String.Empty;

                            if (fieldToMatch == MatchContactsEnum.CompanyName)
                            {
                                sageValue = tempContact.CompanyName;
                                quaberiaValue = quaberiaContact.CompanyName;
                            }
                            else if(fieldToMatch == MatchContactsEnum.Zip)
                            {
                                sageValue = tempContact.Address.Zip;
                                quaberiaValue = quaberiaContact.Address != null ? quaberiaContact.Address.Zip : null;
                            }
                            else if (fieldToMatch == MatchContactsEnum.FirstName)
                            {
                                sageValue = tempContact.FirstName;
                                quaberiaValue = quaberiaContact.FirstName;
                            }
                            else if (fieldToMatch == MatchContactsEnum.LastName)
                            {
                                sageValue = tempContact.LastName;
                                quaberiaValue = quaberiaContact.LastName;
                            }
                            else if (fieldToMatch == MatchContactsEnum.Suffix)
                            {
                                sageValue = tempContact.Suffix;
                                quaberiaValue = quaberiaContact.Suffix;
                            }
                            else if (fieldToMatch == MatchContactsEnum.Email)
                            {
                                sageValue = tempContact.Email;
                                quaberiaValue = quaberiaContact.Email;
                            }

                            // This is plain, case-sensitive string equality in which null does not
                            // equal an empty string, and one differing field rejects the
                            // candidate. Example: matchFields {LastName, Zip} with no input
                            // address gives a null zip, which matches no Sage contact that has a
                            // non-null Zip.
                            if(sageValue != quaberiaValue)
                            {
                                isMatch = false;
                            }
                        }

                        if (!isMatch)
                        {
                            continue;
                        }
                        else
                        {
                            sageContact = tempContact;
                            break;
                        }
                    }

                    isMatch = false;
                }

                // A contact matched neither by key nor by the fields is added.
                if (sageContact == null)
                {
                    sageContact = sageCustomer.AddContact();
                }

                SetContact(quaberiaContact, sageContact);
            }
        }

        /// <summary>
        /// Copies input contact values onto the Sage contact. A null input field leaves the Sage
        /// value as it is, and only values that differ are assigned. Address2, City, Zip and
        /// Country are the exception: a null there becomes an empty string. Values over Sage length
        /// limits are logged with LogImportError and left unset rather than truncated, so the
        /// record carries an error while its other fields still change.
        /// </summary>
        internal void SetContact(Objects.Contact quaberiaContact, Sage.Peachtree.API.Contact sageContact)
        {
            if(quaberiaContact != null)
            {
                if(quaberiaContact.Prefix != null && quaberiaContact.Prefix != sageContact.Prefix)
                {
                    sageContact.Prefix = quaberiaContact.Prefix;
                }

                if(quaberiaContact.FirstName != null && quaberiaContact.FirstName != sageContact.FirstName)
                {
                    sageContact.FirstName = quaberiaContact.FirstName;
                }

                if(quaberiaContact.MiddleInitial != null && quaberiaContact.MiddleInitial != sageContact.MiddleInitial)
                {
                    // Example: "JR" has length 2, so an error is logged and the Sage middle
                    // initial keeps its previous value.
                    if(quaberiaContact.MiddleInitial.Length > 1)
                    {
                        LogImportError(quaberiaContact, new ImportMessage() { Type = ImportMessageTypeEnum.Error, Field = "MiddleInitial", Message = "The string entered is too long. It must not be longer than 1 character." });
                    }
                    else
                    {
                        sageContact.MiddleInitial = quaberiaContact.MiddleInitial;
                    }
                }

                if(quaberiaContact.LastName != null && quaberiaContact.LastName != sageContact.LastName)
                {
                    sageContact.LastName = quaberiaContact.LastName;
                }

                if(quaberiaContact.Suffix != null && quaberiaContact.Suffix != sageContact.Suffix)
                {
                    sageContact.Suffix = quaberiaContact.Suffix;
                }

                if(quaberiaContact.CompanyName != null && quaberiaContact.CompanyName != sageContact.CompanyName)
                {
                    sageContact.CompanyName = quaberiaContact.CompanyName;
                }

                if(quaberiaContact.Title != null && quaberiaContact.Title != sageContact.Title)
                {
                    sageContact.Title = quaberiaContact.Title;
                }

                // Phone numbers follow the same rule inside SetNumbers: a null value leaves that
                // number untouched.
                SetNumbers(quaberiaContact, sageContact.PhoneNumbers);

                if(quaberiaContact.Email != null && quaberiaContact.Email != sageContact.Email)
                {
                    sageContact.Email = quaberiaContact.Email;
                }

                // The input enum is cast to the Sage enum by its numeric value, so both enums must
                // keep the same underlying numbers; the same holds for NameToUseOnForms.
                if(quaberiaContact.Gender != null && (Sage.Peachtree.API.GenderEnum)quaberiaContact.Gender != sageContact.Gender)
                {
                    sageContact.Gender = (Sage.Peachtree.API.GenderEnum)quaberiaContact.Gender.Value;
                }

                if(quaberiaContact.NameToUseOnForms != null && (Sage.Peachtree.API.NameToUseOnFormsEnum)quaberiaContact.NameToUseOnForms != sageContact.NameToUseOnForms)
                {
                    sageContact.NameToUseOnForms = (Sage.Peachtree.API.NameToUseOnFormsEnum)quaberiaContact.NameToUseOnForms.Value;
                }

                if(quaberiaContact.Address != null)
                {
                    // A null Address1 is replaced in the input object itself, so the Sage line is
                    // cleared and the caller sees an empty string afterwards.
                    if(quaberiaContact.Address.Address1 == null)
                    {
                        quaberiaContact.Address.Address1 = string.Empty;
                    }

                    // Example: a 51-character line logs an error, and the Sage Address1 keeps its
                    // previous value.
                    if(quaberiaContact.Address.Address1.Length > 50)
                    {
                        LogImportError(quaberiaContact, new ImportMessage() { Type = ImportMessageTypeEnum.Error, Field = "Address1", Message = "The string entered is too long. It must not be longer than 50 characters." });
                    }
                    else
                    {
                        sageContact.Address.Address1 = quaberiaContact.Address.Address1;
                    }

                    sageContact.Address.Address2 = quaberiaContact.Address.Address2 != null ? quaberiaContact.Address.Address2 : string.Empty;
                    sageContact.Address.City = quaberiaContact.Address.City != null ? quaberiaContact.Address.City : string.Empty;

                    // State gets the same in-place null replacement. Example: "Texas" has 5
                    // characters, so it logs an error and the old Sage state stays.
                    if(quaberiaContact.Address.State == null)
                    {
                        quaberiaContact.Address.State = string.Empty;
                    }

                    if(quaberiaContact.Address.State.Length > 2)
                    {
                        LogImportError(quaberiaContact, new ImportMessage() { Type = ImportMessageTypeEnum.Error, Field = "State", Message = "The string entered is too long. It must not be longer than 2 characters." });
                    }
                    else
                    {
                        sageContact.Address.State = quaberiaContact.Address.State;
                    }

                    sageContact.Address.Zip = quaberiaContact.Address.Zip != null ? quaberiaContact.Address.Zip : string.Empty;
                    sageContact.Address.Country = quaberiaContact.Address.Country != null ? quaberiaContact.Address.Country : string.Empty;

                    // The code is written only when the sales tax code lookup finds a record with
                    // that ID; otherwise the error is logged and the previous code stays.
                    if(quaberiaContact.Address.SalesTaxCode != null && quaberiaContact.Address.SalesTaxCode != sageContact.Address.SalesTaxCode)
                    {
                        var comRecordType = m_SalesTaxCodeLookup.FromField("ID", quaberiaContact.Address.SalesTaxCode);

                        if(comRecordType.HasValue)
                        {
                            sageContact.Address.SalesTaxCode = quaberiaContact.Address.SalesTaxCode;
                        }
                        else
                        {
                            LogImportError(quaberiaContact, new ImportMessage() { Type = ImportMessageTypeEnum.Error, Field = "SalesTaxCode", Message = "Record not found" });
                        }
                    }
                }

                if(quaberiaContact.Notes != null && quaberiaContact.Notes != sageContact.Notes)
                {
                    sageContact.Notes = quaberiaContact.Notes;
                }
            }
        }

        private void SetNumbers(Objects.Contact quaberiaContact, PhoneNumberCollection phoneNumberCollection)
        {
            if (quaberiaContact != null)
            {
                SetNumber(PhoneNumberKind.Telephone1, quaberiaContact.Telephone1, phoneNumberCollection);
                SetNumber(PhoneNumberKind.Telephone2, quaberiaContact.Telephone2, phoneNumberCollection);
                SetNumber(PhoneNumberKind.Fax, quaberiaContact.Fax, phoneNumberCollection);
            }
        }

        /// <summary>
        /// Finds the first entry whose Key equals kind and overwrites its number only if it
        /// differs. Nothing is added when the collection has no entry of that kind.
        /// </summary>
        private void SetNumber(PhoneNumberKind kind, string value, PhoneNumberCollection phoneNumberCollection)
        {
            if(value != null)
            {
                foreach (PhoneNumber number in phoneNumberCollection)
                {
                    if (number.Key == kind)
                    {
                        if (value != number.Number)
                        {
                            number.Number = value;
                        }

                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Fills every null field of the input terms from the current Sage terms, writing into
        /// quaberiaTerms itself, then builds new PaymentTerms from the completed values. Example:
        /// input with only DueDays = 30 gives Sage terms with 30 due days and every other setting
        /// copied from sageTerms. A null input returns sageTerms unchanged.
        /// </summary>
        protected Sage.Peachtree.API.PaymentTerms SetTerms(Objects.PaymentTerms quaberiaTerms, Sage.Peachtree.API.PaymentTerms sageTerms)
        {
            if(quaberiaTerms != null)
            {
                if(quaberiaTerms.ChargeInterest == null)
                {
                    quaberiaTerms.ChargeInterest = sageTerms.ChargeInterest;
                }

                if(quaberiaTerms.CreditLimit == null)
                {
                    quaberiaTerms.CreditLimit = sageTerms.CreditLimit;
                }

                if(quaberiaTerms.DiscountDays == null)
                {
                    quaberiaTerms.DiscountDays = sageTerms.DiscountDays;
                }

                if(quaberiaTerms.DiscountPercent == null)
                {
                    quaberiaTerms.DiscountPercent = sageTerms.DiscountPercent;
                }

                if(quaberiaTerms.DueDays == null)
                {
                    quaberiaTerms.DueDays = sageTerms.DueDays;
                }

                if(quaberiaTerms.PaymentTimeFrame == null)
                {
                    // The Sage timeframe is cast to the local enum by its numeric value.
                    quaberiaTerms.PaymentTimeFrame = (Objects.PaymentTimeFrameEnum)sageTerms.PaymentTimeFrame;
                }

                if(quaberiaTerms.UseDiscounts == null)
                {
                    quaberiaTerms.UseDiscounts = sageTerms.UseDiscounts;
                }

                // Every field has a value by this point, so the casts and .Value reads cannot meet
                // a null.
                return ((Sage.Peachtree.API.Company)Connection.Company).Factories.PaymentTermsFactory.Create((Sage.Peachtree.API.PaymentTimeFrameEnum)quaberiaTerms.PaymentTimeFrame.Value, (int)quaberiaTerms.DueDays, (bool)quaberiaTerms.UseDiscounts, (int)quaberiaTerms.DiscountDays, (decimal)quaberiaTerms.DiscountPercent, (decimal)quaberiaTerms.CreditLimit, (bool)quaberiaTerms.ChargeInterest);
            }

            return sageTerms;
        }

        /// <summary>
        /// Removes asterisk, question mark and plus characters; for example, "A+B*C?" becomes
        /// "ABC".
        /// </summary>
        private string CleanCompanyNameForId(string name)
        {
            StringBuilder companyId = new StringBuilder(name);
            companyId.Replace("*", string.Empty);
            companyId.Replace("?", string.Empty);
            companyId.Replace("+", string.Empty);
            return companyId.ToString();
        }

        /// <summary>
        /// Throws when the name is blank, because there is nothing to build an ID from, and puts
        /// externalId in the message. Characters matched by the settings Regex are removed first,
        /// then the fixed characters, and only then does the candidate search begin.
        /// </summary>
        private string GenerateCompanyId(string companyName, CompanyIdGenerationSettings companyIdGenerationSettings, string externalId)
        {
            //Generate ID
            if(string.IsNullOrWhiteSpace(companyName))
            {
                throw new Exception(string.Format("Unable to import - No ID was provided and no name was present to auto generate the ID from. ExternalId {0}", externalId));
            }

            companyName = companyIdGenerationSettings.Regex.Replace(companyName, string.Empty);
            companyName = CleanCompanyNameForId(companyName);          
            return GenerateCompanyId(companyName, companyIdGenerationSettings.AlphabeticLength, companyIdGenerationSettings.NumericLength, companyIdGenerationSettings.Mask);
        }

        /// <summary>
        /// Takes the first alphabeticCount characters of the name and appends a counter padded with
        /// zeros to numericCount digits. Counter values are tried from 1 upward until
        /// CompanyExistsWithId returns false. Example: "AcmeSupplies" with 4 and 3 gives "Acme001",
        /// then "Acme002" if that is taken. If every candidate exists, the result is an empty
        /// string.
        /// </summary>
        private string GenerateCompanyId(string companyName, int alphabeticCount, int numericCount, String mask)
        {
            String companyId = String.Empty;
            String testId = (companyName.Length > alphabeticCount) ? companyName.Substring(0, alphabeticCount) : companyName;

            // With numericCount 0 the loop runs once and tests only the bare prefix; numericCount
            // must be at most 9 so that the string of nines fits in an Int32.
            int numericMax = 1;

            if(numericCount > 0)
            {
                numericMax = Convert.ToInt32(new String('9', numericCount));
            }

            for (int i = 1; i <= numericMax; i++)
            {
                string tempId = testId;

                if (numericCount > 0)
                {
                    // The padding width is numericCount minus the number of digits in i; for
                    // example, 3 - 2 = 1 zero when i = 42, giving "042".
                    tempId += new String('0', (numericCount - i.ToString().Length)) + i.ToString();
                }

                if (!String.IsNullOrEmpty(mask))
                {
                    // The mask is applied to each whole candidate, so the ID checked for existence
                    // is the masked form.
                    tempId = tempId.FormatWithMask(mask);
                }

                if (!CompanyExistsWithId(tempId))
                {
                    companyId = tempId;
                    break;
                }
            }

            return companyId;
        }

        /// <summary>
        /// Uses the record's Name and ExternalId with the task settings, so
        /// AutoGenerateAccountIdSettings must be set before this is called.
        /// </summary>
        protected string AutoGenerateCompanyId(Z record)
        {
            return GenerateCompanyId(record.Name, AutoGenerateAccountIdSettings, record.ExternalId);
        }

        #endregion
    }
}
