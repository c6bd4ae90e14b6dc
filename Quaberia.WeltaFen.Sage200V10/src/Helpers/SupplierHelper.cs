/*
 * Works out the account reference for a supplier being imported into Sage 200, and keeps that
 * supplier's Sage contacts in step with the incoming data. GetAccountReference tries four sources
 * in turn: the supplied reference, a reference held for the supplier's Id, a database match on
 * chosen fields, and finally a generated reference built from a name and a counter and checked
 * against existing suppliers. Matching runs one SQL query on the first match field and filters the
 * rows on the remaining fields in memory. Contact syncing finds each contact by full name,
 * creating it when absent. It then updates the names and the preferred telephone, mobile, fax,
 * website and email values, inserting a preferred value where none exists.
 */
using Sage.Accounting;
using Sage.Accounting.Commercials;
using Sage.Accounting.PurchaseLedger;
using Sage.Accounting.Stock;
using Sage.Accounting.TradeLedger;
using Sage.Accounting.Utils;
using Sage.Common.DataAccess;
using Sage.ObjectStore;
using WeltaFen.Objects;
using WeltaFen.Sage200V10.Extensions;
using WeltaFen.Sage200V10.Objects;
using Quaberia.Core.Extensions;
using Quaberia.Core.Helpers;
using Quaberia.Core.Objects;
using Quaberia.Core;
using Supplier = WeltaFen.Objects.Supplier;
using SageSupplier = Sage.Accounting.PurchaseLedger.Supplier;
using SupplrAdd = Sage.Accounting.PurchaseLedger.SupplierAddress;
using SageContact = Sage.Accounting.PurchaseLedger.SupplierContact;
using SageContactValues = Sage.Accounting.PurchaseLedger.SupplierContactValues;
using SageContactValue = Sage.Accounting.PurchaseLedger.SupplierContactValue;
using System;
using System.Collections.Generic;
using System.Text;

namespace WeltaFen.Sage200V10.Helpers
{
    internal static class SupplierHelper
    {
        /// <summary>
        /// Each later source is consulted only while the reference is still empty, so a supplied
        /// reference wins over an Id lookup, which wins over a field match, which wins over
        /// generation. Generation is skipped when sageAutoGenerateAccountReference is true, and the
        /// result can then still be null or empty.
        /// </summary>
        public static string GetAccountReference(Application mmsApp, string profile, Supplier supplier, ReferenceGenerationSettings referenceGenerationSettings, List<MatchFieldsEnum> matchFields, bool sageAutoGenerateAccountReference)
        {
            var accountReference = supplier.AccountReference;

            // A supplied reference longer than Consts.AccountReferenceLength stops the import
            // rather than being truncated.
            if (!string.IsNullOrEmpty(accountReference) && accountReference.Length > Consts.AccountReferenceLength)
            {
                throw new Exception(string.Format("Unable to import supplier - account reference is too long: Id {0}", supplier.Id));
            }

            if (string.IsNullOrEmpty(accountReference) && !string.IsNullOrEmpty(supplier.Id))
            {
                // Asks RunTime.Truth.GetInternalId for a reference tied to the supplier's Id and
                // the given profile.
                accountReference = RunTime.Truth.GetInternalId(supplier, supplier.Id, profile);
            }

            if (string.IsNullOrEmpty(accountReference) && matchFields != null && matchFields.Count > 0)
            {
                accountReference = MatchAccount(mmsApp, supplier, matchFields);
            }

            if (string.IsNullOrEmpty(accountReference) && !sageAutoGenerateAccountReference)
            {
                var autoGenerateAccountReference = false;

                // Both branches set the same flag, so generation happens exactly when
                // AutoGenerateAccountReference is true, whatever the type of the settings object.
                if (referenceGenerationSettings is AccountCreationSettings && referenceGenerationSettings.AutoGenerateAccountReference && ((AccountCreationSettings)referenceGenerationSettings).AutoCreateAccounts)
                {
                    autoGenerateAccountReference = true;
                }
                else if (referenceGenerationSettings.AutoGenerateAccountReference)
                {
                    autoGenerateAccountReference = true;
                }

                if (autoGenerateAccountReference)
                {
                    // The counter starts at 1, so the first candidate for the letters AB with
                    // three digits is AB001.
                    accountReference = GenerateSupplierAccountRef(mmsApp,
                                                          GetAccountReferenceConvention(supplier, referenceGenerationSettings.AccountReferenceConvention),
                                                          referenceGenerationSettings.AlphabeticLength,
                                                          referenceGenerationSettings.NumericLength,
                                                          1,
                                                          referenceGenerationSettings.Regex,
                                                          referenceGenerationSettings.Mask,
                                                          supplier.Id);
                }
            }

            return accountReference;
        }

        /// <summary>
        /// Builds candidates from up to alphabeticCount leading characters of companyName followed
        /// by a zero-padded counter of numericCount digits. It returns, upper-cased, the first
        /// candidate that no existing supplier uses. When every counter value is taken, it calls
        /// itself with one more digit; once the total length reaches Consts.AccountReferenceLength,
        /// it uses one letter fewer and one digit more instead. In both cases the counter carries
        /// on from where it stopped.
        /// </summary>
        private static string GenerateSupplierAccountRef(Application mmsApp, string companyName, int alphabeticCount, int numericCount, int initialCounter, System.Text.RegularExpressions.Regex regex, string mask, string supplierId)
        {
            var result = string.Empty;

            // The name comes from GetAccountReferenceConvention, so a blank value here means no
            // usable company or contact name was found.
            if (string.IsNullOrWhiteSpace(companyName))
            {
                throw new Exception(string.Format("Unable to import supplier - No account reference was provided and no Company Name or Contact was present to auto generate the A/C from. Id {0}", supplierId));
            }

            // Characters matched by the settings' regex are removed before any are taken for the
            // reference.
            companyName = regex.Replace(companyName, string.Empty);

            string leftString;

            // A name shorter than the letter count gives its spare places to digits, so the total
            // length is kept: with 3 letters and 3 digits, the name "AB" yields 2 letters and 4
            // digits.
            if (companyName.Length < alphabeticCount)
            {
                leftString = companyName.Substring(0, companyName.Length);
                numericCount += alphabeticCount - companyName.Length;
            }
            else
            {
                leftString = companyName.Substring(0, alphabeticCount);
            }

            int maxCounterValue = 0;

            if (numericCount > 0)
            {
                // The highest counter is all nines for the digit count, e.g. 9999 for four digits.
                // With no digits it stays 0, the loop does not run, and the search goes straight
                // to the widening step below.
                maxCounterValue = Convert.ToInt32(new string('9', numericCount));
            }

            int localCounter = initialCounter;
            for (int counter = initialCounter; counter <= maxCounterValue; counter++)
            {
                localCounter = counter;

                var tempString = leftString;

                if (numericCount > 0)
                {
                    // Pads the counter with leading zeros to exactly numericCount digits: counter
                    // 7 with 3 digits gives "007".
                    tempString = tempString + new string('0', numericCount - counter.ToString().Length) + counter.ToString();
                }

                if (!string.IsNullOrEmpty(mask))
                {
                    // The mask is applied to the whole candidate through the FormatWithMask
                    // extension, with '?' passed as its character argument.
                    tempString = tempString.FormatWithMask(mask, '?');
                }

                // A fresh supplier collection is indexed by the candidate; a null result means no
                // supplier has that reference, so the candidate is taken.
                if (SuppliersFactory.Factory.CreateNew()[tempString] == null)
                {
                    result = tempString;
                    break;
                }
            }

            if (result.Length == 0)
            {
                var totalLength = alphabeticCount + numericCount;
                // With no letters left and the total already at the limit, there is nothing to
                // widen, so an empty string is returned.
                if (alphabeticCount > 0 || totalLength < Consts.AccountReferenceLength)
                {
                    if (totalLength < Consts.AccountReferenceLength)
                    {
                        // Example: 3 letters and 3 digits used up through 999 are retried as 3
                        // letters and 4 digits starting at counter 1000.
                        result = GenerateSupplierAccountRef(mmsApp, companyName, alphabeticCount, (numericCount + 1), localCounter + 1, regex, mask, supplierId);
                    }
                    else
                    {
                        // At the length limit a letter is traded for a digit, so the total length
                        // stays the same.
                        result = GenerateSupplierAccountRef(mmsApp, companyName, (alphabeticCount - 1), (numericCount + 1), localCounter + 1, regex, mask, supplierId);
                    }
                }
            }

            return result.ToUpper();
        }

        /// <summary>
        /// Chooses the text a generated reference is built from, according to the convention. It
        /// falls back to GetCompanyName when the chosen text is blank or the convention is not one
        /// of those listed.
        /// </summary>
        private static string GetAccountReferenceConvention(Supplier supplier, GenerateAccountReferenceConventionTypeEnum accountReferenceConvention)
        {
            var result = string.Empty;
            var contactName = supplier.SupplierInvoiceAddress.FullName;

            switch (accountReferenceConvention)
            {
                case GenerateAccountReferenceConventionTypeEnum.CompanyOtherwiseFullname:
                    result = supplier.GetCompanyName();
                    break;

                case GenerateAccountReferenceConventionTypeEnum.CompanyOtherwiseForenameSurname:
                    // The company name is used only when it is present and differs from the
                    // invoice address contact's full name; otherwise the contact's forename and
                    // surname are joined with a space.
                    if (!string.IsNullOrEmpty(supplier.CompanyName) && supplier.CompanyName != contactName)
                    {
                        result = supplier.CompanyName;
                    }
                    else
                    {
                        result = string.Join(" ", supplier.SupplierInvoiceAddress.Forename, supplier.SupplierInvoiceAddress.Surname);
                    }
                    break;

                case GenerateAccountReferenceConventionTypeEnum.CompanyOtherwiseSurnameFullname:
                    if (!string.IsNullOrEmpty(supplier.CompanyName) && supplier.CompanyName != contactName)
                    {
                        result = supplier.CompanyName;
                    }
                    else
                    {
                        result = string.Join(" ", supplier.SupplierInvoiceAddress.Surname, supplier.SupplierInvoiceAddress.Forename);
                    }
                    break;

                case GenerateAccountReferenceConventionTypeEnum.ForenameSurname:
                    result = string.Join(" ", supplier.SupplierInvoiceAddress.Forename, supplier.SupplierInvoiceAddress.Surname);
                    break;

                case GenerateAccountReferenceConventionTypeEnum.SurnameForename:
                    result = string.Join(" ", supplier.SupplierInvoiceAddress.Surname, supplier.SupplierInvoiceAddress.Forename);
                    break;
            }

            // Joining two empty names gives a single space, which this whitespace check also
            // treats as blank.
            if (string.IsNullOrWhiteSpace(result))
            {
                result = supplier.GetCompanyName();
            }

            return result;
        }

        /// <summary>
        /// Returns the REFERENCE of the first database row that equals the supplier on every match
        /// field, or an empty string if none does. The first field filters in SQL. Each further
        /// field is compared in memory as an exact, case-sensitive string comparison against the
        /// column named by the enum value.
        /// </summary>
        private static string MatchAccount(Application mmsApp, Supplier supplier, List<MatchFieldsEnum> matchFields)
        {
            var result = string.Empty;

            var query = BuildMatchQuery(supplier, matchFields[0]);

            // The connection is opened on the active company's connection string just for this
            // query and closed straight after it.
            DatabaseHelper.OpenConnection<System.Data.SqlClient.SqlConnection>(mmsApp.ActiveCompany.ConnectionString());
            var matches = DatabaseHelper.GetDataTable(query, string.Empty, string.Empty);
            DatabaseHelper.CloseConnection();

            foreach (var row in matches.Rows)
            {
                var add = true;
                for (int i = 1; i < matchFields.Count; i++)
                {
                    // The column names in BuildMatchQuery equal the MatchFieldsEnum names, which
                    // is what lets the enum's ToString pick the column.
                    if (((System.Data.DataRow)row).GetString(matchFields[i].ToString()) != GetMatchValue(supplier, matchFields[i]))
                    {
                        add = false;
                        break;
                    }
                }

                if (add)
                {
                    result = ((System.Data.DataRow)row).GetString("REFERENCE"); ;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Looks up a payment group by code when one is given, otherwise by description, and
        /// returns the first match.
        /// </summary>
        public static PaymentGroup GetPaymentGroup(short? paymentGroup, string paymentGroupDescription)
        {
            PaymentGroup result = null;

            var paymentGroups = PaymentGroupsFactory.Factory.CreateNew();
            var query = new Query();
            if (paymentGroup.HasValue)
            {
                query.Filters.Add(new Filter(nameof(PaymentGroup.Code), paymentGroup.Value));
            }
            else
            {
                query.Filters.Add(new Filter(nameof(PaymentGroup.Description), paymentGroupDescription));
            }

            paymentGroups.Find(query);

            result = paymentGroups.First;

            query = null;
            paymentGroups = null;

            return result;
        }

        /// <summary>
        /// Builds a query that returns one row per supplier account with its name, the postcode of
        /// its primary contact's location, and that contact's preferred telephone, fax, email,
        /// website and mobile values. The primary contact is the one preferred for a default role.
        /// Rows are filtered where the column named by matchField equals the supplier's value, with
        /// single quotes in the value doubled so it stays inside the quoted literal.
        /// </summary>
        private static string BuildMatchQuery(Supplier supplier, MatchFieldsEnum matchField)
        {
            var queryFormat = @"
SELECT SupplierAccountNumber AS REFERENCE, COMPANY_NAME, TELEPHONE, FAX, E_MAIL, WEBSITE, MOBILE, POSTCODE
FROM PLSupplierAccount
OUTER APPLY
	(
		SELECT SupplierAccountName AS COMPANY_NAME
		FROM PLSupplierAccount PL2
		WHERE PL2.PLSupplierAccountID = PLSupplierAccount.PLSupplierAccountID
	) AS OU_SLCustomerAccount
OUTER APPLY
	(
		SELECT 
			PLSupplierContact.PLSupplierContactID AS PrimaryContactId,
			PLSupplierContact.PLSupplierLocationID AS PrimaryLocationId
		FROM PLSupplierContact
		INNER JOIN PLSupplierContactRole ON PLSupplierContact.PLSupplierContactID = PLSupplierContactRole.PLSupplierContactID
		INNER JOIN SYSTraderContactRole ON PLSupplierContactRole.SYSTraderContactRoleID = SYSTraderContactRole.SYSTraderContactRoleID
		WHERE PLSupplierContact.PLSupplierAccountID = PLSupplierAccount.PLSupplierAccountID
		AND SYSTraderContactRole.IsDefaultRole = 1 AND PLSupplierContactRole.IsPreferredContactForRole = 1
	) AS OU_SLCustomerContact
OUTER APPLY
	(
		SELECT PostCode AS POSTCODE
		FROM PLSupplierLocation
		WHERE PLSupplierLocation.PLSupplierLocationID = PrimaryLocationId
	) AS OU_SLCustomerLocation
OUTER APPLY
	(
		SELECT ContactValue AS TELEPHONE
		FROM PLSupplierContactValue
		WHERE PLSupplierContactValue.PLSupplierContactID = PrimaryContactId
		AND SYSContactTypeID = 0 AND IsPreferredValue = 1
	) AS OU_Telephone
OUTER APPLY
	(
		SELECT ContactValue AS FAX
		FROM PLSupplierContactValue
		WHERE PLSupplierContactValue.PLSupplierContactID = PrimaryContactId
		AND SYSContactTypeID = 1 AND IsPreferredValue = 1
	) AS OU_Fax
OUTER APPLY
	(
		SELECT ContactValue AS E_MAIL
		FROM PLSupplierContactValue
		WHERE PLSupplierContactValue.PLSupplierContactID = PrimaryContactId
		AND SYSContactTypeID = 2 AND IsPreferredValue = 1
	) AS OU_Email
OUTER APPLY
	(
		SELECT ContactValue AS WEBSITE
		FROM PLSupplierContactValue
		WHERE PLSupplierContactValue.PLSupplierContactID = PrimaryContactId
		AND SYSContactTypeID = 3 AND IsPreferredValue = 1
	) AS OU_Website
OUTER APPLY
	(
		SELECT ContactValue AS MOBILE
		FROM PLSupplierContactValue
		WHERE PLSupplierContactValue.PLSupplierContactID = PrimaryContactId
		AND SYSContactTypeID = 5 AND IsPreferredValue = 1
	) AS OU_Mobile
	
WHERE {0} = '{1}'
			";

            var query = string.Format(queryFormat, matchField, GetMatchValue(supplier, matchField).Replace("'", "''"));

            return query;
        }

        /// <summary>
        /// Gives the supplier's value for a match field, reading every field except the company
        /// name from the invoice address; null values and any unlisted field become an empty
        /// string.
        /// </summary>
        private static string GetMatchValue(Supplier supplier, MatchFieldsEnum matchField)
        {
            var result = string.Empty;

            switch (matchField)
            {
                case MatchFieldsEnum.COMPANY_NAME:
                    result = supplier.CompanyName ?? string.Empty;
                    break;
                case MatchFieldsEnum.TELEPHONE:
                    result = supplier.SupplierInvoiceAddress.Telephone ?? string.Empty;
                    break;
                case MatchFieldsEnum.MOBILE:
                    result = supplier.SupplierInvoiceAddress.Mobile ?? string.Empty;
                    break;
                case MatchFieldsEnum.FAX:
                    result = supplier.SupplierInvoiceAddress.Fax ?? string.Empty;
                    break;
                case MatchFieldsEnum.E_MAIL:
                    result = supplier.SupplierInvoiceAddress.Email ?? string.Empty;
                    break;
                case MatchFieldsEnum.WEBSITE:
                    result = supplier.SupplierInvoiceAddress.Website ?? string.Empty;
                    break;
                case MatchFieldsEnum.POSTCODE:
                    result = supplier.SupplierInvoiceAddress.Postcode ?? string.Empty;
                    break;
            }

            return result;
        }

        public static SageSupplier GetSupplierByAccountRef(string accountReference)
        {
            return GetSupplierByAccountRef(accountReference, SuppliersFactory.Factory.CreateNew());
        }

        /// <summary>
        /// An empty or null reference returns null without touching the collection.
        /// </summary>
        public static SageSupplier GetSupplierByAccountRef(string accountReference, Suppliers suppliers)
        {
            if (!string.IsNullOrEmpty(accountReference))
            {
                return (SageSupplier)suppliers[accountReference];
            }

            return null;
        }

        /// <summary>
        /// Contacts are paired by an exact match of the incoming full name to the Sage contact
        /// name. An unmatched contact is added to the supplier and saved in its own transaction
        /// before its fields are set, so each incoming contact ends up with one Sage contact to
        /// update.
        /// </summary>
        public static void SetContactsOnSupplier(ContactCollection contacts, ref SageSupplier supplier)
        {
            foreach (Contact contact in contacts)
            {
                var sageContact = GetContact(contact, supplier);

                if (sageContact == null)
                {
                    sageContact = supplier.Contacts.AddNew(supplier);
                    using (var trx = new PersistentObjectTransaction())
                    {
                        sageContact.Update();
                        trx.Commit();
                    }
                }

                UpdateContact(contact, sageContact);
            }
        }

        private static SageContact GetContact(Contact contact, SageSupplier supplier)
        {
            SageContact result = null;
            foreach (SageContact sageContact in supplier.Contacts)
            {
                if (contact.FullName == sageContact.ContactName)
                {
                    result = sageContact;
                    break;
                }
            }

            return result;
        }

        private static void UpdateContact(Contact contact, SageContact sageContact)
        {
            // Without an incoming title, the contact's current salutation code is passed back
            // through CustomerHelper.GetSalutation.
            sageContact.Salutation = CustomerHelper.GetSalutation(contact.Title ?? sageContact.Salutation.Code);
            // ValueHelper.InsertValue chooses between the incoming and the stored value for each
            // name part.
            sageContact.FirstName = ValueHelper.InsertValue(contact.Forename, sageContact.FirstName);
            sageContact.MiddleName = ValueHelper.InsertValue(contact.Middlename, sageContact.MiddleName);
            sageContact.LastName = ValueHelper.InsertValue(contact.Surname, sageContact.LastName);
            // For each number type the preferred entries are updated first. Only when there are
            // none and an incoming number exists is a new entry inserted. The update pass then
            // runs again so the country code, area code and subscriber number are set, since
            // InsertContactValue fills in only the single Value field.
            if (!UpdateContactValue(contact.TelephoneCountryCode, contact.TelephoneAreaCode, contact.Telephone, sageContact.Telephones) && !string.IsNullOrEmpty(contact.Telephone))
            {
                sageContact.InsertContactValue(ContactNumberTypeEnum.Telephone, contact.Telephone);
                UpdateContactValue(contact.TelephoneCountryCode, contact.TelephoneAreaCode, contact.Telephone, sageContact.Telephones);
            }
            if (!UpdateContactValue(contact.MobileCountryCode, contact.MobileAreaCode, contact.Mobile, sageContact.Mobiles) && !string.IsNullOrEmpty(contact.Mobile))
            {
                sageContact.InsertContactValue(ContactNumberTypeEnum.Mobile, contact.Mobile);
                UpdateContactValue(contact.MobileCountryCode, contact.MobileAreaCode, contact.Mobile, sageContact.Mobiles);
            }
            if (!UpdateContactValue(contact.FaxCountryCode, contact.FaxAreaCode, contact.Fax, sageContact.Faxes) && !string.IsNullOrEmpty(contact.Fax))
            {
                sageContact.InsertContactValue(ContactNumberTypeEnum.Fax, contact.Fax);
                UpdateContactValue(contact.FaxCountryCode, contact.FaxAreaCode, contact.Fax, sageContact.Faxes);
            }
            // Websites and emails have a single value, so the insert sets everything and no second
            // pass is needed.
            if (!UpdateContactValue(contact.Website, sageContact.Websites) && !string.IsNullOrEmpty(contact.Website))
            {
                sageContact.InsertContactValue(ContactNumberTypeEnum.Website, contact.Website);
            }
            if (!UpdateContactValue(contact.Email, sageContact.Emails) && !string.IsNullOrEmpty(contact.Email))
            {
                sageContact.InsertContactValue(ContactNumberTypeEnum.Email, contact.Email);
            }
        }

        /// <summary>
        /// Only preferred values are changed; returns whether any existed, letting callers fall
        /// back to InsertContactValue.
        /// </summary>
        private static bool UpdateContactValue(string countryCode, string areaCode, string number, SageContactValues contactValues)
        {
            var result = false;

            // Every preferred entry is updated, not just the first.
            for (int i = 0; i < contactValues.Count; i++)
            {
                var contactValue = contactValues[i];
                if (contactValue.IsPreferredValue)
                {
                    UpdateContactValue(countryCode, areaCode, number, ref contactValue);
                    result = true;
                }
            }

            return result;
        }

        /// <summary>
        /// Fills the separate country code, area code and subscriber number parts, each through
        /// ValueHelper.InsertValue against its current value.
        /// </summary>
        private static void UpdateContactValue(string countryCode, string areaCode, string number, ref SageContactValue contactValue)
        {
            contactValue.ValueCountryCode = ValueHelper.InsertValue(countryCode, contactValue.ValueCountryCode);
            contactValue.ValueAreaCode = ValueHelper.InsertValue(areaCode, contactValue.ValueAreaCode);
            contactValue.ValueSubscriberNumber = ValueHelper.InsertValue(number, contactValue.ValueSubscriberNumber);
        }

        /// <summary>
        /// Adds a new entry of the given type to the contact and saves it in its own transaction
        /// before its value is set; any type not listed is stored among the telephones.
        /// </summary>
        public static void InsertContactValue(this SageContact sageContact, ContactNumberTypeEnum contactNumberType, string value)
        {
            SageContactValues contactValues = null;

            switch (contactNumberType)
            {
                case ContactNumberTypeEnum.Fax:
                    contactValues = sageContact.Faxes;
                    break;
                case ContactNumberTypeEnum.Mobile:
                    contactValues = sageContact.Mobiles;
                    break;
                case ContactNumberTypeEnum.Email:
                    contactValues = sageContact.Emails;
                    break;
                case ContactNumberTypeEnum.Website:
                    contactValues = sageContact.Websites;
                    break;
                default:
                    contactValues = sageContact.Telephones;
                    break;
            }

            var contactValue = contactValues.AddNew(sageContact, contactNumberType, true);

            using (var trx = new PersistentObjectTransaction())
            {
                contactValue.Update();
                trx.Commit();
            }

            UpdateContactValue(value, ref contactValue);
        }

        /// <summary>
        /// Counterpart for single-value entries such as website and email. It sets Value on every
        /// preferred entry and returns whether there was any, so the caller knows when to insert
        /// one.
        /// </summary>
        public static bool UpdateContactValue(string value, SageContactValues contactValues)
        {
            var result = false;

            for (int i = 0; i < contactValues.Count; i++)
            {
                var contactValue = contactValues[i];
                if (contactValue.IsPreferredValue)
                {
                    UpdateContactValue(value, ref contactValue);
                    result = true;
                }
            }

            return result;
        }

        private static void UpdateContactValue(string value, ref SageContactValue contactValue)
        {
            contactValue.Value = ValueHelper.InsertValue(value, contactValue.Value);
        }
    }
}
