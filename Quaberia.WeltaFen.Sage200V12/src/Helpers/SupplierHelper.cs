/*
 * Resolves the purchase-ledger account reference for an incoming supplier, keeps its contacts in
 * step with Sage, and looks up payment groups and suppliers. GetAccountReference tries four
 * sources in turn: the supplied reference, a lookup through the supplier's Id and profile, a SQL
 * match on chosen fields, and finally a generated reference. A generated reference is an
 * alphabetic prefix from a name plus a zero-padded counter, widened until an unused one is found.
 * SetContactsOnSupplier matches contacts by full name or adds them. It then updates name fields
 * and preferred contact values, adding a value when no preferred one exists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sage.Accounting.PurchaseLedger;
using Quaberia.Core.Helpers;
using WeltaFen.Sage200V10.Extensions;
using System.Data.SqlClient;
using Sage.Accounting.SystemManager;
using WeltaFen.Objects;
using WeltaFen.Sage200V10.Objects;
using Quaberia.Core.Objects;
using Sage.Accounting;
using Quaberia.Core.Extensions;
using Sage.ObjectStore;
using Sage.Accounting.TradeLedger;
using System.Data;
using Supplier = WeltaFen.Objects.Supplier;
using Contact = WeltaFen.Objects.Contact;
using Consts = WeltaFen.Sage200V10.Consts;

namespace WeltaFen.Sage200V12.Helpers
{
    internal static class SupplierHelper
    {
        /// <summary>
        /// If the AccountReference is populated just use that.
        /// If that's not present then if the supplier has an associated Cloud Id, use that to check for a match.
        /// If that's not present then try and match up to existing accounts using the match fields.
        /// If a match isn't found and SAGE's settings aren't set to auto generate account references, use the QUABERIA settings.
        /// </summary>
        /// <param name="mmsApp"></param>
        /// <param name="profile"></param>
        /// <param name="supplier"></param>
        /// <param name="referenceGenerationSettings"></param>
        /// <param name="sageAutoGenerateAccountReference"></param>
        /// <returns></returns>
        public static string GetAccountReference(Sage.Accounting.Application mmsApp, string profile, Supplier supplier, ReferenceGenerationSettings referenceGenerationSettings, List<MatchFieldsEnum> matchFields, bool sageAutoGenerateAccountReference)
        {
            // The reference supplied on the incoming supplier wins when present; each later step
            // runs only while the reference is still null or empty.
            string accountReference = supplier.AccountReference;

            // Only a supplied reference is checked against Consts.AccountReferenceLength; an
            // over-long one stops the import with the supplier's Id in the message rather than
            // being shortened.
            if (!string.IsNullOrEmpty(accountReference) && accountReference.Length > Consts.AccountReferenceLength)
            {
                throw new Exception(string.Format("Unable to import supplier - account reference is too long: Id {0}", supplier.Id));
            }

            // Is there an associated ex reference, if so use that
            if (string.IsNullOrEmpty(accountReference) && !string.IsNullOrEmpty(supplier.Id))
            {
                // Asks Truth.GetInternalId with the supplier, its Id and the profile; an empty
                // result lets matching run next.
                accountReference = Quaberia.Core.RunTime.Truth.GetInternalId(supplier, supplier.Id, profile);
            }

            // Match the supplier
            if (string.IsNullOrEmpty(accountReference) && matchFields != null && matchFields.Count > 0)
            {
                // Matching needs at least one field, so a null or empty list skips this step.
                accountReference = MatchAccount(mmsApp, supplier, matchFields);
            }

            // Generate an account reference if the supplier doesn't have one
            if (string.IsNullOrEmpty(accountReference) && !sageAutoGenerateAccountReference)
            {
                bool createAccount = false;
                // Both branches require AutoGenerateAccountReference, and the else-if also catches
                // an AccountCreationSettings with AutoCreateAccounts off, so createAccount ends up
                // equal to AutoGenerateAccountReference.
                if (referenceGenerationSettings is AccountCreationSettings && referenceGenerationSettings.AutoGenerateAccountReference && ((AccountCreationSettings)referenceGenerationSettings).AutoCreateAccounts)
                {
                    createAccount = true;
                }
                else if (referenceGenerationSettings.AutoGenerateAccountReference)
                {
                    createAccount = true;
                }

                if (createAccount)
                {
                    // The name picked by the configured convention seeds the prefix, and counting
                    // starts at 1.
                    accountReference = GenerateSupplierAccountRef(mmsApp, GetAccountReferenceConvention(supplier, referenceGenerationSettings.AccountReferenceConvention),
                        referenceGenerationSettings.AlphabeticLength, referenceGenerationSettings.NumericLength, 1, referenceGenerationSettings.Regex, referenceGenerationSettings.Mask, supplier.Id);
                }
            }
            // Can still be null or empty when no step produced a reference and generation was off
            // or left to Sage.
            return accountReference;
        }

        /// <summary>
        /// Example: name "ACMETRADING" with alphabeticCount 3 and numericCount 3 tries "ACM001"
        /// through "ACM999". If all are taken and 6 is below Consts.AccountReferenceLength, it
        /// recurses with four digits starting at 1000. Once the total reaches the limit, it trades
        /// a letter for a digit, giving "AC" plus four digits.
        /// </summary>
        private static string GenerateSupplierAccountRef(Sage.Accounting.Application mmsApp, string companyName, int alphabeticCount, int numericCount, int initialCounter, System.Text.RegularExpressions.Regex regex, string mask, string supplierId)
        {
            string result = string.Empty;

            // A null or blank name leaves nothing to build a prefix from, so the import stops with
            // the supplier's Id in the message.
            if (string.IsNullOrWhiteSpace(companyName))
            {
                throw new Exception(string.Format("Unable to import supplier - No account reference was provided and no Company Name or Contact was present to auto generate the A/C from. Id {0}", supplierId));
            }

            // Characters matched by the regex are removed before the prefix is taken, so the
            // prefix counts only what remains.
            companyName = regex.Replace(companyName, string.Empty);

            string alphabeticPart;
            // A short name gives its spare letter slots to digits: "AB" with alphabeticCount 3 and
            // numericCount 3 yields prefix "AB" and four digits, "AB0001" onward.
            if (companyName.Length < alphabeticCount)
            {
                alphabeticPart = companyName.Substring(0, companyName.Length);
                numericCount += alphabeticCount - companyName.Length;
            }
            else
            {
                alphabeticPart = companyName.Substring(0, alphabeticCount);
            }

            int maxNumericIncrementer = 0;

            // Largest counter that fits the digit count, e.g. 999 for three digits. With no digits
            // it stays 0, and the loop below does not run because counting starts at 1 or higher.
            if (numericCount > 0) maxNumericIncrementer = Convert.ToInt32(new string('9', numericCount));

            int numericIncrementer = initialCounter;
            for (int x = initialCounter; x <= maxNumericIncrementer; x++)
            {
                // Kept outside the loop so a retry can resume one past the last counter tried.
                numericIncrementer = x;
                string tempAccountReference = alphabeticPart;
                if (numericCount > 0)
                    tempAccountReference = tempAccountReference + new string('0', numericCount - x.ToString().Length) + x.ToString();

                if (!string.IsNullOrEmpty(mask))
                {
                    // The mask is applied after padding, so the check below sees the reference in
                    // its masked form.
                    tempAccountReference = tempAccountReference.FormatWithMask(mask, '?');
                }

                // A reference counts as free when a fresh supplier collection returns null for it.
                if (SuppliersFactory.Factory.CreateNew()[tempAccountReference] == null)
                {
                    result = tempAccountReference;
                    break;
                }
            }

            if (result.Length == 0)
            {
                int totalLength = alphabeticCount + numericCount;

                // Widening continues only while letters remain to trade or the length is under the
                // limit; with no letters left at full length the method returns empty.
                if (alphabeticCount > 0 || totalLength < Consts.AccountReferenceLength)
                {
                    if (totalLength < Consts.AccountReferenceLength)
                        result = GenerateSupplierAccountRef(mmsApp, companyName, alphabeticCount, numericCount + 1, numericIncrementer + 1, regex, mask, supplierId);
                    else
                        result = GenerateSupplierAccountRef(mmsApp, companyName, alphabeticCount - 1, numericCount + 1, numericIncrementer + 1, regex, mask, supplierId);
                }
            }

            // Uppercased on return, including results coming back from nested calls.
            return result.ToUpper();
        }

        /// <summary>
        /// Picks the name text used for generation according to the convention, reading person
        /// names from the invoice address.
        /// </summary>
        private static string GetAccountReferenceConvention(Supplier supplier, GenerateAccountReferenceConventionTypeEnum accountReferenceConvention)
        {
            string generateName = string.Empty;
            string deliveryName = supplier.SupplierInvoiceAddress.FullName;

            switch (accountReferenceConvention)
            {
                case GenerateAccountReferenceConventionTypeEnum.CompanyOtherwiseFullname:
                    generateName = supplier.GetCompanyName();
                    break;
                case GenerateAccountReferenceConventionTypeEnum.CompanyOtherwiseForenameSurname:
                    // A company name equal to the invoice address full name is treated as a
                    // person's name, so forename and surname are joined instead.
                    if (!string.IsNullOrEmpty(supplier.CompanyName) && supplier.CompanyName != deliveryName)
                    {
                        generateName = supplier.CompanyName;
                    }
                    else
                    {
                        generateName = String.Join(" ", supplier.SupplierInvoiceAddress.Forename, supplier.SupplierInvoiceAddress.Surname);
                    }
                    break;
                case GenerateAccountReferenceConventionTypeEnum.CompanyOtherwiseSurnameFullname:
                    if (!string.IsNullOrEmpty(supplier.CompanyName) && supplier.CompanyName != deliveryName)
                    {
                        generateName = supplier.CompanyName;
                    }
                    else
                    {
                        generateName = String.Join(" ", supplier.SupplierInvoiceAddress.Surname, supplier.SupplierInvoiceAddress.Forename);
                    }
                    break;

                case GenerateAccountReferenceConventionTypeEnum.ForenameSurname:
                    generateName = String.Join(" ", supplier.SupplierInvoiceAddress.Forename, supplier.SupplierInvoiceAddress.Surname);
                    break;

                case GenerateAccountReferenceConventionTypeEnum.SurnameForename:
                    generateName = String.Join(" ", supplier.SupplierInvoiceAddress.Surname, supplier.SupplierInvoiceAddress.Forename);
                    break;
            }
            // Joining two null name parts gives " ", which counts as whitespace, so that case and
            // any convention not listed above fall back to GetCompanyName.
            if (string.IsNullOrWhiteSpace(generateName))
            {
                generateName = supplier.GetCompanyName();
            }

            return generateName;
        }

        /// <summary>
        /// Matches an account from the provided match fields. If more than one match field is supplied,
        /// all match fields need to match.
        /// </summary>
        /// <param name="supplier"></param>
        /// <param name="matchFields"></param>
        /// <returns></returns>
        private static string MatchAccount(Sage.Accounting.Application mmsApp, Supplier supplier, List<MatchFieldsEnum> matchFields)
        {
            // An empty string is the no-match result.
            string matchAccountReference = string.Empty;
            // Only the first match field filters in SQL, with its value passed as a parameter; the
            // other fields are checked row by row below.
            string matchQuery = BuildMatchQuery(supplier, matchFields[0]);
            DataTable matchData = new DataTable();
            using (var connection = new SqlConnection(mmsApp.ActiveCompany.ConnectionString()))
            using (var command = new SqlCommand(matchQuery, connection))
            using (var adapter = new SqlDataAdapter(command))
            {
                command.Parameters.AddWithValue("@MatchValue", GetMatchValue(supplier, matchFields[0]));
                // Loads every row matching the first field into memory; the connection is closed
                // when the using blocks end.
                adapter.Fill(matchData);
            }

            foreach (DataRow dr in matchData.Rows)
            {
                bool match = true;
                // Starts at 1 because field 0 already matched in the query. Each further field is
                // read from the column named by the enum value, and the query aliases its columns
                // to those names.
                for (int x = 1; x < matchFields.Count; x++)
                {
                    // Compared with C# string equality, which is case-sensitive, so any difference
                    // in case or spacing rejects the row.
                    if (dr.GetString(matchFields[x].ToString()) != GetMatchValue(supplier, matchFields[x]))
                    {
                        match = false;
                        break;
                    }
                }

                if (match)
                {
                    // The first row that satisfies every field wins; later matching rows are
                    // ignored.
                    matchAccountReference = dr.GetString("REFERENCE");
                    break;
                }
            }

            return matchAccountReference;
        }

        /// <summary>
        /// Aquires the PaymentGroup from either a PaymentGroup code or PaymentGroup description.
        /// If a code is present use that otherwise use the description.
        /// </summary>
        /// <param name="paymentGroup"></param>
        /// <param name="paymentGroupDescription"></param>
        /// <returns></returns>
        public static PaymentGroup GetPaymentGroup(Int16? paymentGroup, string paymentGroupDescription)
        {
            PaymentGroups paymentGroups = PaymentGroupsFactory.Factory.CreateNew();
            Query findPaymentGroup = new Query();

            // A code, when given, is used even if a description is also passed; otherwise the
            // description is used, even when it is null.
            if (paymentGroup != null)
                findPaymentGroup.Filters.Add(new Filter("Code", paymentGroup.Value));
            else
                findPaymentGroup.Filters.Add(new Filter("Description", paymentGroupDescription));

            paymentGroups.Find(findPaymentGroup);
            // Returns the first group the query finds.
            PaymentGroup returnPaymentGroup = paymentGroups.First;

            findPaymentGroup = null;

            return returnPaymentGroup;
        }

        private static string BuildMatchQuery(Supplier supplier, MatchFieldsEnum matchField)
        {
            // Returns one row per supplier account with columns aliased to the MatchFieldsEnum
            // names, so the enum value placed in the WHERE clause names a column. The contact
            // columns come from the preferred contact in the default role and that contact's
            // preferred values. OUTER APPLY leaves them NULL when absent.
            return $@"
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
	
WHERE {matchField} = @MatchValue
			";
        }

        private static string GetMatchValue(Supplier supplier, MatchFieldsEnum matchField)
        {
            // Null fields become empty strings, as does any match field not listed below.
            string value = string.Empty;

            switch (matchField)
            {
                case MatchFieldsEnum.COMPANY_NAME:
                    value = supplier.CompanyName ?? String.Empty;
                    break;
                case MatchFieldsEnum.TELEPHONE:
                    value = supplier.SupplierInvoiceAddress.Telephone ?? String.Empty;
                    break;
                case MatchFieldsEnum.MOBILE:
                    value = supplier.SupplierInvoiceAddress.Mobile ?? String.Empty;
                    break;
                case MatchFieldsEnum.FAX:
                    value = supplier.SupplierInvoiceAddress.Fax ?? String.Empty;
                    break;
                case MatchFieldsEnum.E_MAIL:
                    value = supplier.SupplierInvoiceAddress.Email ?? String.Empty;
                    break;
                case MatchFieldsEnum.WEBSITE:
                    value = supplier.SupplierInvoiceAddress.Website ?? String.Empty;
                    break;
                case MatchFieldsEnum.POSTCODE:
                    value = supplier.SupplierInvoiceAddress.Postcode ?? String.Empty;
                    break;
            }

            return value;
        }

        public static Sage.Accounting.PurchaseLedger.Supplier GetSupplierByAccountRef(string accountReference)
        {
            // Uses a fresh supplier collection for the lookup.
            return GetSupplierByAccountRef(accountReference, SuppliersFactory.Factory.CreateNew());
        }

        public static Sage.Accounting.PurchaseLedger.Supplier GetSupplierByAccountRef(string accountReference, Suppliers suppliers)
        {
            // A null or empty reference returns null without a lookup; otherwise the collection's
            // indexer by reference supplies the result.
            if (!string.IsNullOrEmpty(accountReference))
            {
                return (Sage.Accounting.PurchaseLedger.Supplier)suppliers[accountReference];
            }

            return null;
        }

        public static void SetContactsOnSupplier(ContactCollection contacts, ref Sage.Accounting.PurchaseLedger.Supplier supplier)
        {
            // An existing contact with the same full name is reused. Otherwise a new one is added
            // to the supplier and committed in its own transaction before its fields are filled
            // in.
            foreach (Contact contact in contacts)
            {
                SupplierContact sageContact = GetContact(contact, supplier);

                if (sageContact == null)
                {
                    sageContact = supplier.Contacts.AddNew(supplier);

                    using (var transaction = new PersistentObjectTransaction())
                    {
                        sageContact.Update();
                        transaction.Commit();
                    }
                }

                // The new or existing contact is updated in memory here; this method does not call
                // Update on it afterwards.
                UpdateContact(contact, sageContact);
            }
        }

        private static SupplierContact GetContact(Contact contact, Sage.Accounting.PurchaseLedger.Supplier supplier)
        {
            // Returns the first contact whose ContactName equals the incoming FullName by
            // case-sensitive equality, or null when none does.
            SupplierContact retVal = null;

            foreach (SupplierContact sageContact in supplier.Contacts)
            {
                if (contact.FullName == sageContact.ContactName)
                {
                    retVal = sageContact;
                    break;
                }
            }

            return retVal;
        }

        private static void UpdateContact(Contact contact, SupplierContact sageContact)
        {
            // A null Title keeps the current salutation's code, which is looked up again through
            // CustomerHelper.GetSalutation.
            sageContact.Salutation = CustomerHelper.GetSalutation(contact.Title != null ? contact.Title : sageContact.Salutation.Code);
            // Each name part goes through InsertValue together with the value already stored.
            sageContact.FirstName = contact.Forename.InsertValue(sageContact.FirstName);
            sageContact.MiddleName = contact.Middlename.InsertValue(sageContact.MiddleName);
            sageContact.LastName = contact.Surname.InsertValue(sageContact.LastName);

            // When the contact has no preferred telephone and a number is supplied, one is added.
            // The second call then sets country code, area code and subscriber number on the
            // preferred values, which InsertContactValue does not fill. Mobile and fax follow the
            // same pattern.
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
            // Websites and emails hold a single text value, so InsertContactValue sets all of it
            // and no second call follows.
            if (!UpdateContactValue(contact.Website, sageContact.Websites) && !string.IsNullOrEmpty(contact.Website))
            {
                sageContact.InsertContactValue(ContactNumberTypeEnum.Website, contact.Website);
            }
            if (!UpdateContactValue(contact.Email, sageContact.Emails) && !string.IsNullOrEmpty(contact.Email))
            {
                sageContact.InsertContactValue(ContactNumberTypeEnum.Email, contact.Email);
            }
        }

        private static bool UpdateContactValue(string countryCode, string areaCode, string number, SupplierContactValues contactValues)
        {
            // Only values marked preferred are updated; returns whether any existed, letting the
            // caller add a value when none did.
            bool updated = false;

            for (int i = 0; i < contactValues.Count; i++)
            {
                SupplierContactValue contactValue = contactValues[i];
                if (contactValue.IsPreferredValue)
                {
                    UpdateContactValue(countryCode, areaCode, number, ref contactValue);
                    updated = true;
                }
            }

            return updated;
        }

        private static void UpdateContactValue(string countryCode, string areaCode, string number, ref SupplierContactValue contactValue)
        {
            // Each part is passed through InsertValue with the part already stored.
            contactValue.ValueCountryCode = countryCode.InsertValue(contactValue.ValueCountryCode);
            contactValue.ValueAreaCode = areaCode.InsertValue(contactValue.ValueAreaCode);
            contactValue.ValueSubscriberNumber = number.InsertValue(contactValue.ValueSubscriberNumber);
        }

        /// <summary>
        /// Extension method that adds a value of the given type to the matching collection;
        /// Telephone and any type not listed go to Telephones. The new value is saved in its own
        /// transaction first, and its text is set afterwards through UpdateContactValue.
        /// </summary>
        public static void InsertContactValue(this SupplierContact sageContact, ContactNumberTypeEnum contactNumberType, string value)
        {
            SupplierContactValues contactValues = null;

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

            SupplierContactValue contactValue = contactValues.AddNew(sageContact, contactNumberType, true);

            using (var transaction = new PersistentObjectTransaction())
            {
                contactValue.Update();
                transaction.Commit();
            }

            UpdateContactValue(value, ref contactValue);
        }

        /// <summary>
        /// Single-text counterpart of the overload above, used for websites and emails. Only
        /// preferred values are changed, and the result tells whether any existed.
        /// </summary>
        public static bool UpdateContactValue(string value, SupplierContactValues contactValues)
        {
            bool updated = false;

            for (int i = 0; i < contactValues.Count; i++)
            {
                SupplierContactValue contactValue = contactValues[i];
                if (contactValue.IsPreferredValue)
                {
                    UpdateContactValue(value, ref contactValue);
                    updated = true;
                }
            }

            return updated;
        }

        private static void UpdateContactValue(string value, ref SupplierContactValue contactValue)
        {
            contactValue.Value = value.InsertValue(contactValue.Value);
        }
    }
}
