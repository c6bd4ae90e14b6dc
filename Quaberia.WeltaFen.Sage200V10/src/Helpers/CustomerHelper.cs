using Sage.Accounting;
using Sage.Accounting.PriceBook;
using Sage.Accounting.SalesLedger;
using Sage.Accounting.SOP;
using WeltaFen.Objects;
using WeltaFen.Sage200V10.Objects;
using Sage.Common.Data;
using Sage.ObjectStore;
using System;
using System.Collections.Generic;
using Quaberia.Core.Objects;
using Quaberia.Core;
using System.Text;
using Quaberia.Core.Exceptions;
using Quaberia.Core.Extensions;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Customer = WeltaFen.Objects.Customer;
using Contact = WeltaFen.Objects.Contact;

namespace WeltaFen.Sage200V10.Helpers
{
    /// <summary>
    /// Helper methods for working with <see cref="Sage.Accounting.SalesLedger.Customer"/> in Sage.
    /// </summary>
    internal static class CustomerHelper
    {
        /// <summary>
        /// Gets an account reference based on the current settings and information about the <paramref name="customer"/>.
        /// </summary>
        /// <param name="mmsApp"></param>
        /// <param name="profile">The profile associated with the import data if imported from Quaberia or null if not.</param>
        /// <param name="customer">The <see cref="Customer"/> currently being imported.</param>
        /// <param name="referenceGenerationSettings">The <see cref="ReferenceGenerationSettings"/> containing the generation settings.</param>
        /// <param name="matchFields">The account matching fields in order if required.</param>
        /// <param name="sageAutoGenerateAccountReference"></param>
        /// <param name="log"></param>
        /// <returns></returns>
        public static string GetAccountReference(Sage.Accounting.Application mmsApp, string profile, Customer customer,
            ReferenceGenerationSettings referenceGenerationSettings, List<MatchFieldsEnum> matchFields,
            bool sageAutoGenerateAccountReference, ILog log)
        {
            // Each later step runs only while accountRef is still empty. So a supplied reference
            // wins over a mapped id, a mapped id wins over matching, and matching wins over
            // generation. A reference found by matching is reused rather than a new one being
            // generated.
            string accountRef = customer.AccountReference;

            // A supplied reference longer than Consts.AccountReferenceLength stops the import of
            // this customer with an exception; it is not shortened. Only a non-empty value is
            // checked, so a null or empty reference falls through to the lookups below.
            if (string.IsNullOrEmpty(accountRef) == false && accountRef.Length > Consts.AccountReferenceLength)
            {
                throw new Exception($"Unable to import customer - account reference is too long: Id {customer.Id}");
            }

            if (string.IsNullOrEmpty(accountRef) && string.IsNullOrEmpty(customer.Id) == false)
            {
                // With no supplied reference but an external Id, the reference is looked up
                // through RunTime.Truth.GetInternalId for this profile. This lets a customer
                // imported before be found again under the same account. If that lookup gives an
                // empty value, matching and generation below still get their turn.
                accountRef = RunTime.Truth.GetInternalId(customer, customer.Id, profile);
            }

            // Match before auto-generation, as we might not want to auto-generate,
            // or we may want to re-use matched account reference to overwrite previous generated values.
            if (string.IsNullOrEmpty(accountRef) && matchFields != null &&
                matchFields.Count > 0)
            {
                // Matching is attempted only when at least one match field is configured. Any
                // exception from it becomes an Import Warning on the customer and, when a log is
                // given, a logged warning. That includes the exception ValidateMatchFields raises
                // when a match field has no value. accountRef stays empty, so generation can still
                // follow.
                try
                {
                    accountRef = MatchAccount(mmsApp, customer, matchFields);
                }
                catch (Exception ex)
                {
                    customer.Errors.Add(new Error("Import Warning", ex.Message));
                    if (log != null)
                        log.Warning(ex.Message);
                }
            }

            // When Sage itself is set to auto-generate account references, nothing is generated
            // here and an empty result is returned, leaving the reference for Sage to assign.
            if (string.IsNullOrEmpty(accountRef) && !sageAutoGenerateAccountReference)
            {
                // referenceGenerationSettings is dereferenced here, so it must not be null once
                // this point is reached. Traced through both branches, createNewAccount ends up
                // true exactly when AutoGenerateAccountReference is true. That holds whether or
                // not the settings are AccountCreationSettings with AutoCreateAccounts set.
                bool createNewAccount = false;
                if (referenceGenerationSettings is AccountCreationSettings &&
                    referenceGenerationSettings.AutoGenerateAccountReference &&
                    ((AccountCreationSettings)referenceGenerationSettings).AutoCreateAccounts)
                {
                    createNewAccount = true;
                }
                else if (referenceGenerationSettings.AutoGenerateAccountReference)
                {
                    createNewAccount = true;
                }

                if (createNewAccount)
                {
                    // The source text comes from the configured naming convention. The counter
                    // search starts at 1, so the first candidate tried has the counter 1
                    // zero-padded to the numeric length, e.g. ABC001 for prefix ABC and three
                    // digits.
                    accountRef = GenerateCustomerAccountRef(mmsApp,
                        GetAccountReferenceConvention(customer, referenceGenerationSettings.AccountReferenceConvention),
                        referenceGenerationSettings.AlphabeticLength,
                        referenceGenerationSettings.NumericLength, 1, referenceGenerationSettings.Regex,
                        referenceGenerationSettings.Mask, customer.Id);
                }
            }

            // The result can still be empty when no reference was supplied, mapped, matched or
            // generated, and callers receive that empty string as it is.
            return accountRef;
        }

        /// <summary>
        /// Auto generate a new account reference using the specified parameters.
        /// </summary>
        /// <param name="mmsApp"></param>
        /// <param name="companyName"></param>
        /// <param name="alphabeticCount"></param>
        /// <param name="numericCount"></param>
        /// <param name="initialCounter"></param>
        /// <param name="regex"></param>
        /// <param name="mask"></param>
        /// <param name="customerId"></param>
        /// <returns></returns>
        private static string GenerateCustomerAccountRef(Sage.Accounting.Application mmsApp, string companyName, int alphabeticCount, int numericCount,
            int initialCounter, System.Text.RegularExpressions.Regex regex,
            string mask, string customerId)
        {
            // An empty accountRef signals that no free reference has been found yet; the fallback
            // after the loop tests its length.
            string accountRef = string.Empty;
            // A null or whitespace-only name cannot give a prefix, so the import of this customer
            // stops with an exception naming its Id.
            if (string.IsNullOrWhiteSpace(companyName))
            {
                throw new Exception($"Unable to import customer - No account reference was provided and no Company Name or Contact was present to auto generate the A/C from. Id {customerId}");
            }

            // Every part of the name that the configured regex matches is removed before the
            // prefix is cut, so the prefix holds only what the regex leaves. Recursive calls pass
            // the already-stripped name back through the same regex.
            companyName = regex.Replace(companyName, string.Empty);

            string accountRefPrefix;
            // When the stripped name is shorter than the letter count, the whole name becomes the
            // prefix and the missing letters are given to the numeric part, which keeps the total
            // length. Example: name ABC, alphabeticCount 5, numericCount 3 gives prefix ABC and
            // numericCount 5.
            if (companyName.Length < alphabeticCount)
            {
                accountRefPrefix = companyName.Substring(0, companyName.Length);
                numericCount += alphabeticCount - companyName.Length;
            }
            else
            {
                accountRefPrefix = companyName.Substring(0, alphabeticCount);
            }

            var maxCounter = 0;
            if (numericCount > 0)
            {
                // The counter's upper bound is the largest number with numericCount digits, e.g. 3
                // digits gives 999. With no digits it stays 0, so the loop below does not run when
                // the search starts at 1. A numericCount of 10 or more builds a number beyond
                // Int32 range, and Convert.ToInt32 throws OverflowException.
                maxCounter = Convert.ToInt32(new string('9', numericCount));
            }

            var nextCounter = initialCounter;
            // nextCounter remembers the last counter tried, so a recursive call continues from the
            // following number instead of starting again at 1.
            for (int i = initialCounter; i <= maxCounter; i++)
            {
                nextCounter = i;
                var accountRefCreated = accountRefPrefix;
                if (numericCount > 0)
                {
                    // The counter is left-padded with zeros to numericCount digits. The upper
                    // bound guarantees it never has more digits than that, so the pad count is
                    // never negative. Example: prefix ABC, numericCount 3, i 7 gives ABC007.
                    accountRefCreated = accountRefCreated + new string('0', numericCount - i.ToString().Length) + i.ToString();
                }

                if (!string.IsNullOrEmpty(mask))
                {
                    // When a mask is configured, the candidate is reshaped with FormatWithMask,
                    // passing '?' as its character argument. It is the masked text that is checked
                    // for existence next and kept if free.
                    accountRefCreated = accountRefCreated.FormatWithMask(mask, '?');
                }

                // A fresh customers collection is created for each candidate and indexed by the
                // candidate reference. A null result means no customer uses it, so the candidate
                // is taken and the search stops.
                var record = Sage.Accounting.SalesLedger.CustomersFactory.Factory.CreateNew();
                if (record[accountRefCreated] == null)
                {
                    accountRef = accountRefCreated;
                    break;
                }
            }

            // If every counter value was taken, the method calls itself with a longer numeric part
            // while the total is below Consts.AccountReferenceLength. At the limit it trades one
            // letter for one digit instead. Example, without a mask: prefix ABC with 2 digits and
            // ABC01 to ABC99 all taken retries with 3 digits starting at 100, so ABC100 is the
            // next candidate. Recursion ends with an empty result once no letters are left and the
            // total has reached the limit.
            if (accountRef.Length == 0)
            {
                var total = alphabeticCount + numericCount;
                if (alphabeticCount > 0 || total < Consts.AccountReferenceLength)
                {
                    // With room left, only the digit count grows. At the limit the prefix loses
                    // its last letter while the digits grow by one, e.g. ABC becomes AB, so the
                    // length stays the same.
                    if (total < Consts.AccountReferenceLength)
                        accountRef = GenerateCustomerAccountRef(mmsApp, companyName, alphabeticCount, numericCount + 1,
                            nextCounter + 1, regex, mask, customerId);
                    else
                        accountRef = GenerateCustomerAccountRef(mmsApp, companyName, alphabeticCount - 1, numericCount + 1,
                            nextCounter + 1, regex, mask, customerId);
                }
            }

            // The chosen reference is upper-cased before it is returned, and an empty result stays
            // empty.
            return accountRef.ToUpper();
        }

        /// <summary>
        /// Gets the account reference value based on the <see cref="GenerateAccountReferenceConventionTypeEnum"/> rules.
        /// </summary>
        /// <param name="customer">The <see cref="Customer"/> being imported.</param>
        /// <param name="accountReferenceConvention">The <see cref="GenerateAccountReferenceConventionTypeEnum"/>.</param>
        /// <returns></returns>
        private static string GetAccountReferenceConvention(Customer customer, GenerateAccountReferenceConventionTypeEnum accountReferenceConvention)
        {
            string refConvention = string.Empty;
            // In the Company-otherwise conventions, the invoice address full name is compared with
            // CompanyName. A company name that merely repeats the person's full name is treated as
            // absent, and the personal names are used instead.
            var surnameForename = customer.CustomerInvoiceAddress.FullName;
            // Each case builds the source text for reference generation. A convention not listed
            // leaves refConvention empty, which the fallback after the switch replaces.
            switch (accountReferenceConvention)
            {
                // For this convention, the choice between company and personal name is left
                // entirely to GetCompanyName.
                case GenerateAccountReferenceConventionTypeEnum.CompanyOtherwiseFullname:
                    refConvention = customer.GetCompanyName();
                    break;
                case GenerateAccountReferenceConventionTypeEnum.CompanyOtherwiseForenameSurname:
                    // Example: with CompanyName empty or equal to the invoice FullName, and
                    // Forename A and Surname B, the result is 'A B'. A different non-empty
                    // CompanyName is used as it is.
                    if (!string.IsNullOrEmpty(customer.CompanyName) && customer.CompanyName != surnameForename)
                    {
                        refConvention = customer.CompanyName;
                    }
                    else
                    {
                        // string.Join treats a null element as empty, so a missing forename gives
                        // the surname with a leading space. A result that is blank altogether is
                        // replaced by the fallback below.
                        refConvention = string.Join(" ", new String[] { customer.CustomerInvoiceAddress.Forename, customer.CustomerInvoiceAddress.Surname });
                    }
                    break;
                case GenerateAccountReferenceConventionTypeEnum.CompanyOtherwiseSurnameFullname:
                    if (!string.IsNullOrEmpty(customer.CompanyName) && customer.CompanyName != surnameForename)
                    {
                        refConvention = customer.CompanyName;
                    }
                    else
                    {
                        // Same as the previous case but with the surname first, e.g. Surname B and
                        // Forename A gives 'B A'.
                        refConvention = string.Join(" ", new String[] { customer.CustomerInvoiceAddress.Surname, customer.CustomerInvoiceAddress.Forename });
                    }
                    break;
                case GenerateAccountReferenceConventionTypeEnum.ForenameSurname:
                    // Personal names only, with the company ignored even when present; e.g.
                    // Forename A and Surname B gives 'A B'.
                    refConvention = string.Join(" ", new String[] { customer.CustomerInvoiceAddress.Forename, customer.CustomerInvoiceAddress.Surname });
                    break;
                case GenerateAccountReferenceConventionTypeEnum.SurnameForename:
                    refConvention = string.Join(" ", new String[] { customer.CustomerInvoiceAddress.Surname, customer.CustomerInvoiceAddress.Forename });
                    break;
            }

            // An empty or whitespace-only result, from missing names or an unlisted convention,
            // falls back to GetCompanyName. If that is blank too, GenerateCustomerAccountRef
            // throws.
            if (string.IsNullOrWhiteSpace(refConvention))
            {
                refConvention = customer.GetCompanyName();
            }

            return refConvention;
        }

        /// <summary>
        /// Gets an account reference based on account matching.
        /// </summary>
        /// <param name="mmsApp"></param>
        /// <param name="customer">The <see cref="Customer"/> currently being imported.</param>
        /// <param name="matchFields">The account matching fields in order.</param>
        /// <returns></returns>
        private static string MatchAccount(Sage.Accounting.Application mmsApp, Customer customer, List<MatchFieldsEnum> matchFields)
        {
            // Throws when any configured match field has no value on the customer.
            // GetAccountReference catches that and records it as a warning, so a customer with
            // partial data is not matched on a subset of the fields.
            ValidateMatchFields(matchFields, customer);

            Sage.Accounting.SalesLedger.Customers matchedCustomerAccounts = Sage.Accounting.SalesLedger.CustomersFactory.Factory.CreateNew();
            // The query starts from SLCustomerAccount and reaches contacts through their role
            // links. Contact-value match filters added later join onto SLCustomerContactRole, so
            // they test values of the contacts reached here.
            matchedCustomerAccounts.Query.Joins.Add(new Join("SLCustomerAccount", "SLCustomerContact", "SLCustomerAccountID", "SLCustomerAccountID")
            { Type = JoinType.Left });
            matchedCustomerAccounts.Query.Joins.Add(new Join("SLCustomerContact", "SLCustomerContactRole", "SLCustomerContactID", "SLCustomerContactID")
            { Type = JoinType.Inner });
            matchedCustomerAccounts.Query.Joins.Add(new Join("SLCustomerContactRole", "SYSTraderContactRole", "SYSTraderContactRoleID", "SYSTraderContactRoleID")
            { Type = JoinType.Inner });
            // These filters keep only rows for the preferred contact of a default role. Only
            // accounts with such a contact can be returned, even when matching on company name or
            // postcode alone.
            matchedCustomerAccounts.Query.Filters.Add(new Filter("[SLCustomerContactRole].[IsPreferredContactForRole]", "1"));
            matchedCustomerAccounts.Query.Filters.Add(new Filter("[SYSTraderContactRole].[IsDefaultRole]", "1"));

            // Each match field adds its own join and filter to the same query, and an account must
            // satisfy all of them to be returned.
            foreach (MatchFieldsEnum matchField in matchFields)
            {
                AddMatchFilterAndJoin(matchedCustomerAccounts.Query, customer, matchField);
            }
            // No ordering is set, so when several accounts match, the reference of whichever row
            // the query returns first is used. No match gives an empty string, and generation may
            // follow in GetAccountReference.
            matchedCustomerAccounts.Query.Find();
            if (matchedCustomerAccounts.First != null)
                return matchedCustomerAccounts.First.Reference;
            else
                return string.Empty;
        }

        /// <summary>
        /// Adds a filter and join to the query based on the specified field.
        /// </summary>
        /// <param name="query"></param>
        /// <param name="customer"></param>
        /// <param name="matchField"></param>
        private static void AddMatchFilterAndJoin(Query query, Customer customer, MatchFieldsEnum matchField)
        {
            // The value is read again here; ValidateMatchFields has already ensured it is
            // non-empty. A match field not listed in the switch adds nothing to the query.
            var fieldValue = GetMatchValue(customer, matchField);
            switch (matchField)
            {
                case MatchFieldsEnum.COMPANY_NAME:
                    // Company name is compared for equality with the account name itself, so it
                    // needs no extra join.
                    query.Filters.Add(new Filter("[SLCustomerAccount].[CustomerAccountName]", FilterOperator.Equal, fieldValue));
                    break;
                case MatchFieldsEnum.TELEPHONE:
                    // Each contact-value field joins SLCustomerContactValue under its own alias,
                    // so several of them can sit in one query without clashing. The joined values
                    // belong to the contact reached through SLCustomerContactRole.
                    query.Joins.Add(new Join("SLCustomerContactRole", "SLCustomerContactValue", "SLCustomerContactID", "SLCustomerContactID")
                    { Type = JoinType.Left, RightTableAlias = "TelephoneContactValue" });
                    // The contact type table is joined under a matching alias and filtered on the
                    // type name inside the join. Only values of that type are then compared with
                    // the customer's number.
                    var joinTelephoneContactType = new Join("TelephoneContactValue", "SYSContactType", "SYSContactTypeID", "SYSContactTypeID")
                    { Type = JoinType.Inner, RightTableAlias = "TelephoneContactType" };
                    joinTelephoneContactType.Filters.Add(new Filter("[TelephoneContactType].[Name]", "Telephone Number"));
                    query.Joins.Add(joinTelephoneContactType);
                    // The imported telephone must equal a stored contact value exactly as text; no
                    // reformatting is applied to either side.
                    query.Filters.Add(new Filter("[TelephoneContactValue].[ContactValue]", fieldValue));
                    break;
                case MatchFieldsEnum.MOBILE:
                    // Same pattern as telephone, with its own aliases and restricted to the Mobile
                    // Number contact type.
                    query.Joins.Add(new Join("SLCustomerContactRole", "SLCustomerContactValue", "SLCustomerContactID", "SLCustomerContactID")
                    { Type = JoinType.Left, RightTableAlias = "MobileContactValue" });
                    var joinMobileContactType = new Join("MobileContactValue", "SYSContactType", "SYSContactTypeID", "SYSContactTypeID")
                    { Type = JoinType.Inner, RightTableAlias = "MobileContactType" };
                    joinMobileContactType.Filters.Add(new Filter("[MobileContactType].[Name]", "Mobile Number"));
                    query.Joins.Add(joinMobileContactType);
                    query.Filters.Add(new Filter("[MobileContactValue].[ContactValue]", fieldValue));
                    break;
                case MatchFieldsEnum.FAX:
                    // Same pattern as telephone, with its own aliases and restricted to the Fax
                    // Number contact type.
                    query.Joins.Add(new Join("SLCustomerContactRole", "SLCustomerContactValue", "SLCustomerContactID", "SLCustomerContactID")
                    { Type = JoinType.Left, RightTableAlias = "FaxContactValue" });
                    var joinFaxContactType = new Join("FaxContactValue", "SYSContactType", "SYSContactTypeID", "SYSContactTypeID")
                    { Type = JoinType.Inner, RightTableAlias = "FaxContactType" };
                    joinFaxContactType.Filters.Add(new Filter("[FaxContactType].[Name]", "Fax Number"));
                    query.Joins.Add(joinFaxContactType);
                    query.Filters.Add(new Filter("[FaxContactValue].[ContactValue]", fieldValue));
                    break;
                case MatchFieldsEnum.E_MAIL:
                    // Same pattern as telephone, with its own aliases and restricted to the E-mail
                    // Address contact type.
                    query.Joins.Add(new Join("SLCustomerContactRole", "SLCustomerContactValue", "SLCustomerContactID", "SLCustomerContactID")
                    { Type = JoinType.Left, RightTableAlias = "EmailContactValue" });
                    var joinEmailContactType = new Join("EmailContactValue", "SYSContactType", "SYSContactTypeID", "SYSContactTypeID")
                    { Type = JoinType.Inner, RightTableAlias = "EmailContactType" };
                    joinEmailContactType.Filters.Add(new Filter("[EmailContactType].[Name]", "E-mail Address"));
                    query.Joins.Add(joinEmailContactType);
                    query.Filters.Add(new Filter("[EmailContactValue].[ContactValue]", fieldValue));
                    break;
                case MatchFieldsEnum.WEBSITE:
                    // Same pattern as telephone, with its own aliases and restricted to the Web
                    // Address contact type.
                    query.Joins.Add(new Join("SLCustomerContactRole", "SLCustomerContactValue", "SLCustomerContactID", "SLCustomerContactID")
                    { Type = JoinType.Left, RightTableAlias = "WebsiteContactValue" });
                    var joinWebsiteContactType = new Join("WebsiteContactValue", "SYSContactType", "SYSContactTypeID", "SYSContactTypeID")
                    { Type = JoinType.Inner, RightTableAlias = "WebsiteContactType" };
                    joinWebsiteContactType.Filters.Add(new Filter("[WebsiteContactType].[Name]", "Web Address"));
                    query.Joins.Add(joinWebsiteContactType);
                    query.Filters.Add(new Filter("[WebsiteContactValue].[ContactValue]", fieldValue));
                    break;
                case MatchFieldsEnum.POSTCODE:
                    // Postcode matching joins the account's locations and keeps only the location
                    // whose type is named Main. It then compares that location's PostCode with the
                    // invoice postcode.
                    query.Joins.Add(new Join("SLCustomerAccount", "SLCustomerLocation", "SLCustomerAccountID", "SLCustomerAccountID")
                    { Type = JoinType.Left });
                    var joinLocationType = new Join("SLCustomerLocation", "SYSTraderLocationType", "SYSTraderLocationTypeID", "SYSTraderLocationTypeID")
                    { Type = JoinType.Inner };
                    joinLocationType.Filters.Add(new Filter("[SYSTraderLocationType].[Name]", "Main"));
                    query.Joins.Add(joinLocationType);
                    query.Filters.Add(new Filter("[SLCustomerLocation].[PostCode]", fieldValue));
                    break;
            }
        }

        /// <summary>
        /// Ensures all match fields have values. 
        /// <para/>If it does not then throw an exception as the match will be skipped (not an error)
        /// </summary>
        /// <param name="matchFields"></param>
        /// <param name="customer"></param>
        private static void ValidateMatchFields(List<MatchFieldsEnum> matchFields, Customer customer)
        {
            // The names of all match fields whose value is empty are gathered first, so one
            // message can list them all instead of stopping at the first.
            var missingMatchFields = new List<string>();
            foreach (MatchFieldsEnum matchField in matchFields)
            {
                var fieldValue = GetMatchValue(customer, matchField);
                if (string.IsNullOrEmpty(fieldValue))
                {
                    missingMatchFields.Add(matchField.ToString());
                }
            }

            if (missingMatchFields.Count > 0)
            {
                var skippedFields = string.Join(", ", missingMatchFields);
                string skipped = string.Empty;
                // Only the wording differs between one and several missing fields. For example,
                // TELEPHONE and POSTCODE both missing gives the list 'TELEPHONE, POSTCODE' in the
                // plural sentence.
                if (missingMatchFields.Count == 1)
                {
                    skipped = $"Matching skipped for customer with Id {customer.Id} as the match field {skippedFields} was not provided in the XML for this customer record.";
                }
                else
                {
                    skipped = $"Matching skipped for customer with Id {customer.Id} as the match fields {skippedFields} were not provided in the XML for this customer record.";
                }

                missingMatchFields.Clear();
                missingMatchFields = null;
                // Matching is skipped by throwing this exception. MatchAccount lets it propagate,
                // and GetAccountReference turns its message into an Import Warning.
                throw new Exception(skipped);
            }
        }

        /// <summary>
        /// Gets the field value to be match on.
        /// </summary>
        /// <param name="customer">The <see cref="Customer"/> being imported.</param>
        /// <param name="matchField">The <see cref="MatchFieldsEnum"/> field.</param>
        /// <returns></returns>
        private static string GetMatchValue(Customer customer, MatchFieldsEnum matchField)
        {
            // Every path returns a non-null string. An unlisted match field keeps the empty
            // default, so ValidateMatchFields reports it as missing.
            string fieldValue = string.Empty;
            switch (matchField)
            {
                case MatchFieldsEnum.COMPANY_NAME:
                    fieldValue = customer.GetCompanyName() ?? string.Empty;
                    break;
                case MatchFieldsEnum.TELEPHONE:
                    // All fields except company name are read from the invoice address, even
                    // though the query compares them with contact values of the preferred contact
                    // or with the Main location.
                    fieldValue = customer.CustomerInvoiceAddress.Telephone ?? string.Empty;
                    break;
                case MatchFieldsEnum.MOBILE:
                    fieldValue = customer.CustomerInvoiceAddress.Mobile ?? string.Empty;
                    break;
                case MatchFieldsEnum.FAX:
                    fieldValue = customer.CustomerInvoiceAddress.Fax ?? string.Empty;
                    break;
                case MatchFieldsEnum.E_MAIL:
                    fieldValue = customer.CustomerInvoiceAddress.Email ?? string.Empty;
                    break;
                case MatchFieldsEnum.WEBSITE:
                    fieldValue = customer.CustomerInvoiceAddress.Website ?? string.Empty;
                    break;
                case MatchFieldsEnum.POSTCODE:
                    fieldValue = customer.CustomerInvoiceAddress.Postcode ?? string.Empty;
                    break;
            }
            return fieldValue;
        }

        /// <summary>
        /// Determines whether the specified <paramref name="customerDbKey"/> has a default delivery address.
        /// </summary>
        /// <param name="customerDbKey"></param>
        /// <param name="mmsApp"></param>
        /// <param name="address"></param>
        /// <returns></returns>
        public static bool HasDefaultDeliveryAddress(DbKey customerDbKey, Sage.Accounting.Application mmsApp, out CustDeliveryAddress address)
        {
            bool hasDefault = false;
            address = null;
            // A null key gives false with address set to null, and no query is made.
            if (customerDbKey != null)
            {
                var addresses = new CustDeliveryAddresses();
                var query = new Query();
                // Delivery addresses are filtered by customer and the default flag. The first
                // result, if any, is returned through address and the method reports true.
                query.Filters.Add(new Filter("CustomerDbKey", customerDbKey));
                query.Filters.Add(new Filter("ThisIsDefaultAddress", true));
                addresses.Find(query);
                if (addresses.First != null)
                {
                    address = addresses.First;
                    hasDefault = true;
                }
            }
            return hasDefault;
        }

        /// <summary>
        /// Set the "Price Band" on the <paramref name="customerId"/> to <paramref name="priceBand"/>.
        /// <para>If the specified "Price Band" does not exist, this will not be set</para>
        /// <para>If the "Price Band" is already set to <paramref name="priceBand"/>, this will not be set again.</para>
        /// </summary>
        /// <param name="customerId"></param>
        /// <param name="accountReference"></param>
        /// <param name="priceBand"></param>
        public static void SetCustomerPriceBand(long customerId, string accountReference, string priceBand)
        {
            var priceBands = new PriceBands();
            var query = new Query();
            // The price band is found by exact name. When none exists, the method returns with no
            // change and no warning.
            query.Filters.Add(new Filter("Name", priceBand));
            priceBands.Find(query);
            if (priceBands.First != null)
            {
                // There was a price band found with the specified Name.
                var availableCustomers = new PriceBookCustomers();
                var customerQuery = new Query();
                // The customer is found in the price book's customer list by account reference. If
                // it is absent, nothing is changed.
                customerQuery.Filters.Add(new Filter("Reference", accountReference));
                availableCustomers.Find(customerQuery);
                if (availableCustomers.First != null)
                {
                    // CustomerAlreadyBelongsToPriceGroupException is registered as an allowable
                    // warning for this customer object before AddCustomer. A customer already in a
                    // price group therefore does not stop the change.
                    Sage.Accounting.Application.AllowableWarnings.Add(availableCustomers.First, typeof(Sage.Accounting.Exceptions.CustomerAlreadyBelongsToPriceGroupException));
                    priceBands.First.AddCustomer(availableCustomers.First);
                    // The price band update runs in a transaction that is committed only after
                    // Update returns. An exception leaves the using block without Commit.
                    using (var transaction = new PersistentObjectTransaction())
                    {
                        priceBands.First.Update();
                        transaction.Commit();
                    }
                }
            }
        }

        /// <summary>
        /// Get the <see cref="Customer"/> record using the specified account reference.
        /// </summary>
        /// <param name="accountReference"></param>
        /// <returns></returns>
        public static Sage.Accounting.SalesLedger.Customer GetCustomerByAccountRef(string accountReference)
        {
            // Searches the Customers collection fetched from the sales module.
            return GetCustomerByAccountRef(accountReference, Sage.Accounting.SalesLedger.SalesModuleFactory.Factory.Fetch().Customers);
        }

        /// <summary>
        /// Get the <see cref="Customer"/> record using the specified account reference.
        /// </summary>
        /// <param name="accountReference">The account reference of the <see cref="Customer"/> to retrieve.</param>
        /// <param name="customers">The <see cref="Customer"/> list to search through.</param>
        /// <returns></returns>
        public static Sage.Accounting.SalesLedger.Customer GetCustomerByAccountRef(string accountReference, Sage.Accounting.SalesLedger.Customers customers)
        {
            // A null or empty reference returns null without touching the collection. Otherwise
            // the collection's indexer by reference is used; GenerateCustomerAccountRef treats a
            // null from that same indexer as an unused reference.
            if (!string.IsNullOrEmpty(accountReference))
            {
                return (Sage.Accounting.SalesLedger.Customer)customers[accountReference];
            }
            return null;
        }

        /// <summary>
        /// Set the contacts on the <paramref name="customer"/> using the <paramref name="contacts"/>.
        /// </summary>
        /// <param name="profile"></param>
        /// <param name="contacts"></param>
        /// <param name="customer"></param>
        /// <param name="log"></param>
        public static void SetContactsOnCustomer(string profile, ContactCollection contacts,
            ref Sage.Accounting.SalesLedger.Customer customer, ILog log)
        {
            foreach (Contact contact in contacts)
            {
                // Identifiers are reconciled in one direction or the other. Without a Sage key,
                // the key is looked up from the external Id. With a key, the external Id is looked
                // up from it, so both are set when a mapping exists.
                if (string.IsNullOrEmpty(contact.UniqueId))
                {
                    contact.UniqueId = RunTime.Truth.GetInternalId(contact, contact.Id, profile);
                }
                else
                {
                    contact.Id = RunTime.Truth.GetExternalId(contact, contact.UniqueId, profile);
                }
                var wasNew = false;
                // GetContact throws when a given key no longer exists in Sage. That exception is
                // not caught here, so it also stops processing of the remaining contacts.
                var sageContact = GetContact(contact, customer);
                if (sageContact == null)
                {
                    // A contact with no match is created and committed at once, which gives it a
                    // database key. UpdateContact then copies that key into UniqueId, and the new
                    // contact values and roles attach to the saved contact.
                    sageContact = customer.Contacts.AddNew(customer);
                    using (var transaction = new PersistentObjectTransaction())
                    {
                        sageContact.Update();
                        transaction.Commit();
                        wasNew = true;
                    }
                }
                // UpdateContact overwrites contact.UniqueId with the Sage key, so the mapping
                // below uses the key of the record just written.
                UpdateContact(customer, contact, sageContact, log);
                // The mapping is stored only when there is an external Id. New records go through
                // UpsertWithExternalId and existing ones through UpsertWithInternalId, with the
                // two ids passed in the order each expects.
                if (!string.IsNullOrEmpty(contact.Id))
                {
                    if (wasNew)
                    {
                        RunTime.Truth.UpsertWithExternalId(contact, contact.Id, contact.UniqueId, profile);
                    }
                    else
                    {
                        RunTime.Truth.UpsertWithInternalId(contact, contact.UniqueId, contact.Id, profile);
                    }
                }
            }
        }

        /// <summary>
        /// Gets the <see cref="CustomerContact"/> from the specified <paramref name="customer"/> using the details provided in
        /// the specified <paramref name="contact"/>.
        /// </summary>
        /// <param name="contact"></param>
        /// <param name="customer"></param>
        /// <returns></returns>
        private static CustomerContact GetContact(Contact contact, Sage.Accounting.SalesLedger.Customer customer)
        {
            CustomerContact sageContact = null;
            if (!string.IsNullOrEmpty(contact.UniqueId))
            {
                // A supplied Sage key must resolve. When it doesn't, the import stops with a
                // QuaberiaException instead of creating another contact.
                sageContact = GetContact(customer, contact.UniqueId);
                if (sageContact == null)
                {
                    var message = new StringBuilder();
                    message.AppendFormat("Failed to find a matching Contact in Sage 200 with internal database id '{0}'. " +
                        "Check that you are connecting to the correct Sage 200 data, that the record you are updating hasn't been removed from Sage 200.",
                        contact.UniqueId);
                    // When an external Id is present as well, the message adds that the key
                    // probably came from an earlier import's mapping and must be cleared there.
                    if (!string.IsNullOrEmpty(contact.Id))
                    {
                        message.AppendFormat(" The Id '{0}' was provided on the Contact record, " +
                        "so the internal database id may have been matched from a previous Quaberia import. " +
                        "If this record has now been removed from Sage 200 then you will need to remove the entry from the Data tab in Quaberia.",
                        contact.Id);
                    }
                    string exMessage = message.ToString();
                    message = null;
                    throw new QuaberiaException(exMessage);
                }
            }
            else
            {
                // Without a key, the first Sage contact whose forename, middle name and surname
                // all pass ProvidedNamesMatch is used. Example: imported Forename A, no middle
                // name, Surname B matches a Sage contact A X B, because a null part acts as a
                // wildcard.
                foreach (Sage.Accounting.SalesLedger.CustomerContact currentContact in customer.Contacts)
                {
                    if (ProvidedNamesMatch(contact.Forename, currentContact.FirstName)
                        && ProvidedNamesMatch(contact.Middlename, currentContact.MiddleName)
                        && ProvidedNamesMatch(contact.Surname, currentContact.LastName))
                    {
                        sageContact = currentContact;
                        break;
                    }
                }
            }

            // A null result tells SetContactsOnCustomer to create a new contact.
            return sageContact;
        }

        /// <summary>
        /// <para>Check that the provided <paramref name="quaberiaName"/> matches the <paramref name="sage200Name"/>.</para>
        /// <para>If only a partial name is provided on the Quaberia record, the contact in Sage 200 will be matched.</para>
        /// </summary>
        /// <param name="quaberiaName">Contact name on the Quaberia import.</param>
        /// <param name="sage200Name">Contact name in Sage 200.</param>
        /// <returns></returns>
        private static bool ProvidedNamesMatch(string quaberiaName, string sage200Name)
        {
            // A null imported name matches anything, but an empty string is compared like any
            // other value. string.Equals(string) is ordinal and case-sensitive, so 'smith' does
            // not match 'Smith', and a non-null imported name never matches a null Sage name.
            return quaberiaName == null || quaberiaName.Equals(sage200Name);
        }
        /// <summary>
        /// Updates the <see cref="CustomerContact"/> with the specified <paramref name="contact"/> details.
        /// </summary>
        /// <param name="customer"></param>
        /// <param name="contact">The <see cref="Contact"/> details being imported.</param>
        /// <param name="sageContact">The Sage <see cref="CustomerContact"/> being imported.</param>
        /// <param name="log"></param>
        private static void UpdateContact(Sage.Accounting.SalesLedger.Customer customer, Contact contact, CustomerContact sageContact, ILog log)
        {
            // The Sage key is written back to the imported contact so SetContactsOnCustomer can
            // store the id mapping after this returns.
            contact.UniqueId = sageContact.SLCustomerContactDbKey.ToString();
            // Without an imported title, the current salutation code is passed back in, which
            // GetSalutation resolves to the same salutation. A new title that Sage lacks is
            // created by GetSalutation.
            sageContact.Salutation = GetSalutation(contact.Title != null ? contact.Title : sageContact.Salutation.Code);
            // Each name part goes through ValueHelper.InsertValue with the imported and the
            // current value, and that helper decides what is kept.
            sageContact.FirstName = ValueHelper.InsertValue(contact.Forename, sageContact.FirstName);
            sageContact.MiddleName = ValueHelper.InsertValue(contact.Middlename, sageContact.MiddleName);
            sageContact.LastName = ValueHelper.InsertValue(contact.Surname, sageContact.LastName);
            // Telephone, mobile and fax follow one pattern. First the preferred values of that
            // type are updated, if any exist. If none exists and a number was imported, a new
            // value holding the number is added, and the update runs again so the country, area
            // and subscriber parts are filled on it too.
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
            // Website and email carry a single text value, so inserting the new value is enough
            // and no second update call is made.
            if (!UpdateContactValue(contact.Website, sageContact.Websites) && !string.IsNullOrEmpty(contact.Website))
            {
                sageContact.InsertContactValue(ContactNumberTypeEnum.Website, contact.Website);
            }
            if (!UpdateContactValue(contact.Email, sageContact.Emails) && !string.IsNullOrEmpty(contact.Email))
            {
                sageContact.InsertContactValue(ContactNumberTypeEnum.Email, contact.Email);
            }
            // The contact is saved before roles are processed, because the role steps read and
            // update the saved contact and the customer.
            sageContact.Update();
            if (contact.Roles != null && contact.Roles.Count > 0)
            {
                foreach (Role role in contact.Roles)
                {
                    // Errors left on the role object from an earlier run are cleared, so only this
                    // import's warnings remain.
                    role.Errors.Clear();
                    if (!string.IsNullOrWhiteSpace(role.Name))
                    {
                        // A role is looked up by name among the roles used for sales contacts. An
                        // unknown name becomes a warning on the role, and that role is skipped.
                        var sageRole = GetCustomerContactRoleType(role.Name);
                        if (sageRole == null)
                        {
                            role.Errors.Add(new Error("Import Warning", "Failed to find a matching role with the specified name."));
                        }
                        else
                        {
                            try
                            {
                                bool roleJustCreated = false;
                                CustomerContact roleRecord = null;

                                //This determines whether the isDefault and isOnly properties should be changed automatically, so setting it to true prevents the error being
                                //thrown, as these settings are set when the sageContact.Update happens in the previous step.
                                sageContact.SuppressIsDefaultTraderContactException = true;
                                sageContact.SuppressIsOnlyTraderContactException = true;

                                // GetRole returns the existing link between this contact and the
                                // role, or null when the contact does not hold the role yet.
                                var traderRole = sageContact.GetRole(sageRole);
                                if (traderRole == null)
                                {
                                    roleJustCreated = true;
                                    // A missing link is added and marked preferred only when
                                    // IsPreferred is explicitly true. In that case this contact is
                                    // queued for SetPreferredContact.
                                    traderRole = sageContact.ContactRoles.AddNew(sageContact, sageRole, role.IsPreferred.HasValue == true ? role.IsPreferred.Value : false);
                                    if (role.IsPreferred.HasValue == true && role.IsPreferred.Value == true)
                                    {
                                        roleRecord = sageContact;
                                    }
                                }
                                else if (role.IsPreferred.HasValue == true && role.IsPreferred.Value == false && traderRole.IsPreferredContact)
                                {
                                    // Removing preferred role from existing role
                                    if (sageRole.IsMandatory == true || sageRole.UseWithDocuments == true)
                                    {
                                        // Scan for any other contacts having this role so we can set it as the preferred, if found.
                                        var otherContactHasRole = false;
                                        // Deselecting the preferred contact on a mandatory or
                                        // document role needs a successor. The first other contact
                                        // of the customer that holds the role is chosen as the new
                                        // preferred contact; contacts are told apart by database
                                        // key. For other roles, the preferred flag is simply
                                        // cleared on this link.
                                        foreach (CustomerContact contactWithMatchingRole in sageContact.Customer.Contacts)
                                        {
                                            if (contactWithMatchingRole.SLCustomerContactDbKey != sageContact.SLCustomerContactDbKey)
                                            {
                                                var roleForContact = contactWithMatchingRole.GetRole(sageRole);
                                                if (roleForContact != null)
                                                {
                                                    roleRecord = contactWithMatchingRole;
                                                    otherContactHasRole = true;
                                                    break;
                                                }
                                            }
                                        }
                                        if (otherContactHasRole == false)
                                        {
                                            // No other contact has this role, but we want to deselect the preferred contact for this role,
                                            // Not allowed as the role is mandatory or we're using this role for documents and there's no other contact with this role assigned.
                                            role.Errors.Add(new Error("Import Warning", $"Failed to deselect the contact as the preferred contact for this role as the role is marked as mandatory or for use on documents in Sage and there are no other contacts with this role assigned against them to set as the preferred."));
                                            // With no successor, a warning is added and this role
                                            // is left as it is. continue moves to the next role
                                            // without saving.
                                            continue;
                                        }
                                    }
                                    else
                                    {
                                        // We're sending false and is not mandatory, so just deselect the role.
                                        traderRole.Fields["IsPreferredContact"].Value = false;
                                    }
                                }

                                // Only a newly added role link makes the contact save here.
                                if (roleJustCreated == true) {
                                    sageContact.Update();
                                }

                                // An existing link that is not yet preferred, with IsPreferred
                                // true in the import, makes this contact the one to set as
                                // preferred.
                                if (role.IsPreferred.HasValue == true && role.IsPreferred.Value == true && traderRole.IsPreferredContact == false)
                                {
                                    roleRecord = sageContact;
                                }

                                // Whichever branch chose a preferred contact, that contact is set
                                // on the customer for this role and the customer is saved.
                                if (roleRecord != null)
                                {
                                    customer.SetPreferredContact(roleRecord, sageRole);

                                    //Force the customer saver to update the customer as long as the preferred contact has changed.
                                    customer.IsDirty = true;
                                    customer.Update();
                                }
                            }
                            catch (Exception ex)
                            {
                                // A failure in one role becomes a warning on that role, and the
                                // loop continues with the next role.
                                role.Errors.Add(new Error("Import Warning", string.Format("Failed to update the contacts role: {0}.", ex.Message)));
                            }
                        }
                    }
                }
            }
            // Custom fields from the imported contact are applied after the contact and all its
            // roles have been processed.
            GeneralHelper.SetFields(sageContact, contact.CustomFields, log);
        }

        /// <summary>
        /// Gets the <see cref="Sage.Accounting.SystemManager.SYSTraderContactRole"/> record with the specified name.
        /// </summary>
        /// <param name="name">Name of the role.</param>
        /// <returns></returns>
        private static Sage.Accounting.SystemManager.SYSTraderContactRole GetCustomerContactRoleType(string name)
        {
            // Roles are fetched from the set used for sales contacts and filtered on the Role
            // column by exact name. The first match is returned, or null when there is none.
            var sageRoles = Sage.Accounting.SystemManager.SYSTraderContactRolesFactory.Factory.FetchRolesUsedForSalesContacts(false);
            sageRoles.Query.Filters.Add(new Filter("Role", name));
            sageRoles.Query.Find();
            var role = sageRoles.First;
            sageRoles = null;
            return role;
        }

        /// <summary>
        /// Updates the <paramref name="contactValues"/> collection's preferred value with the specified details.
        /// </summary>
        /// <param name="countryCode"></param>
        /// <param name="areaCode"></param>
        /// <param name="number"></param>
        /// <param name="contactValues">The <see cref="CustomerContactValues"/> collection.</param>
        /// <returns></returns>
        public static bool UpdateContactValue(string countryCode, string areaCode, string number,
            CustomerContactValues contactValues)
        {
            var wasUpdated = false;
            // Every value flagged preferred is updated, not only the first. The result is false
            // for an empty collection or one with no preferred value, and that false makes
            // UpdateContact insert a new value.
            for (int i = 0; i < contactValues.Count; i++)
            {
                var contactValue = contactValues[i];
                if (contactValue.IsPreferredValue)
                {
                    UpdateContactValue(countryCode, areaCode, number, ref contactValue);
                    wasUpdated = true;
                }
            }
            return wasUpdated;
        }

        /// <summary>
        /// Updates the <paramref name="contactValue"/>  with the specified details.
        /// </summary>
        /// <param name="countryCode"></param>
        /// <param name="areaCode"></param>
        /// <param name="number"></param>
        /// <param name="contactValue"></param>
        private static void UpdateContactValue(string countryCode, string areaCode, string number, ref CustomerContactValue contactValue)
        {
            // Country code, area code and subscriber number are each combined with the current
            // part through ValueHelper.InsertValue, independently of one another.
            contactValue.ValueCountryCode = ValueHelper.InsertValue(countryCode, contactValue.ValueCountryCode);
            contactValue.ValueAreaCode = ValueHelper.InsertValue(areaCode, contactValue.ValueAreaCode);
            contactValue.ValueSubscriberNumber = ValueHelper.InsertValue(number, contactValue.ValueSubscriberNumber);
        }

        /// <summary>
        /// Adds a new <see cref="ContactNumberTypeEnum"/> to the specified 
        /// <paramref name="sageContact"/> with the specified <paramref name="value"/>.
        /// </summary>
        /// <param name="sageContact"></param>
        /// <param name="contactNumberType"></param>
        /// <param name="value"></param>
        public static void InsertContactValue(this CustomerContact sageContact, ContactNumberTypeEnum contactNumberType, string value)
        {
            CustomerContactValues customerContactValues = null;
            // Fax, Mobile, Email and Website select their own collections. Any other type,
            // Telephone included, goes to Telephones.
            switch (contactNumberType)
            {
                case ContactNumberTypeEnum.Fax:
                    customerContactValues = sageContact.Faxes;
                    break;
                case ContactNumberTypeEnum.Mobile:
                    customerContactValues = sageContact.Mobiles;
                    break;
                case ContactNumberTypeEnum.Email:
                    customerContactValues = sageContact.Emails;
                    break;
                case ContactNumberTypeEnum.Website:
                    customerContactValues = sageContact.Websites;
                    break;
                default:
                    customerContactValues = sageContact.Telephones;
                    break;
            }
            // The new value is created with true as its third argument and saved in a committed
            // transaction before any text is assigned. UpdateContact relies on finding it through
            // the preferred-value search in its second update call.
            var contactValue = customerContactValues.AddNew(sageContact, contactNumberType, true);
            using (var transaction = new PersistentObjectTransaction())
            {
                contactValue.Update();
                transaction.Commit();
            }
            // The text is set on the saved value afterwards, through ValueHelper.InsertValue with
            // the current value.
            UpdateContactValue(value, ref contactValue);
        }

        /// <summary>
        /// Updates the <paramref name="contactValues"/> collection's preferred value with the specified value.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="contactValues"></param>
        /// <returns></returns>
        public static bool UpdateContactValue(string value, CustomerContactValues contactValues)
        {
            var wasUpdated = false;
            // Same rule as the number overload: every preferred value receives the text, and false
            // means there was none.
            for (int i = 0; i < contactValues.Count; i++)
            {
                var contactValue = contactValues[i];
                if (contactValue.IsPreferredValue)
                {
                    UpdateContactValue(value, ref contactValue);
                    wasUpdated = true;
                }
            }
            return wasUpdated;
        }

        /// <summary>
        /// Updates the <paramref name="contactValue"/> with the specified <paramref name="value"/>.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="contactValue"></param>
        private static void UpdateContactValue(string value, ref CustomerContactValue contactValue)
        {
            contactValue.Value = ValueHelper.InsertValue(value, contactValue.Value);
        }

        /// <summary>
        /// Adds delivery addresses to the <paramref name="customer"/> using the <paramref name="deliveryAddresses"/>.
        /// </summary>
        /// <param name="profile"></param>
        /// <param name="deliveryAddresses"></param>
        /// <param name="customer">A <see cref="Sage.Accounting.SalesLedger.Customer"/></param>
        /// <param name="log"></param>
        public static void SetDeliveryAddressesOnCustomer(string profile, ContactCollection deliveryAddresses,
            ref Sage.Accounting.SalesLedger.Customer customer, ILog log)
        {
            // Each address is processed inside its own try. Any failure records an error on that
            // address and rethrows with the address identified, which ends the loop, so later
            // addresses are not imported.
            foreach (Contact address in deliveryAddresses)
            {
                try
                {
                    // A known external Id without a Sage key is translated to the key first, so
                    // the address can be found by key below.
                    if (string.IsNullOrEmpty(address.UniqueId) == true && string.IsNullOrEmpty(address.Id) == false)
                    {
                        address.UniqueId = RunTime.Truth.GetInternalId(address, address.Id, profile);
                    }
                    bool isNew;
                    // The lookup tries the key, then the description, and otherwise returns a new
                    // unsaved address; isNew reports which case applied.
                    var deliveryAddress = GetCustomerDeliveryAddress(customer, address, out isNew);
                    // Without a key, only the description can find an address again, so creating a
                    // new address without one is refused.
                    if (isNew && string.IsNullOrEmpty(address.Description) == true)
                    {
                        throw new Exception("A description is required to create a new delivery address");
                    }

                    // An imported description replaces the stored one. When none is imported, the
                    // stored description is copied back onto the import record.
                    if (!string.IsNullOrEmpty(address.Description))
                    {
                        deliveryAddress.Description = address.Description;
                    }
                    else
                    {
                        address.Description = deliveryAddress.Description;
                    }

                    // PostalName takes the company when one is given, otherwise the full name if
                    // FullNameProvided reports one. Otherwise null is passed to
                    // SetFieldIfValueNotNull.
                    GeneralHelper.SetFieldIfValueNotNull(deliveryAddress.Fields, "PostalName", address.Company != null ? address.Company : (address.FullNameProvided() ? address.FullName : null));
                    GeneralHelper.SetStringValueIfNotNull(value => deliveryAddress.Contact = value, address.ContactName);
                    GeneralHelper.SetStringValueIfNotNull(value => deliveryAddress.AddressLine1 = value, address.Address1);
                    GeneralHelper.SetStringValueIfNotNull(value => deliveryAddress.AddressLine2 = value, address.Address2);
                    GeneralHelper.SetStringValueIfNotNull(value => deliveryAddress.AddressLine3 = value, address.Address3);
                    GeneralHelper.SetStringValueIfNotNull(value => deliveryAddress.AddressLine4 = value, address.Address4);

                    // A country name is converted with GeneralHelper.GetCountryCode. An
                    // unrecognised country throws, and the catch below reports it as a failed
                    // delivery address.
                    if (address.Country != null)
                    {
                        var countryCode = GeneralHelper.GetCountryCode(address.Country);
                        if (countryCode != null)
                        {
                            deliveryAddress.CountryCode = countryCode;
                        }
                        else
                        {
                            throw new QuaberiaException($"The Country '{address.Country}' provided on the delivery address is not valid.");
                        }
                    }

                    GeneralHelper.SetStringValueIfNotNull(value => deliveryAddress.City = value, address.Town);
                    GeneralHelper.SetStringValueIfNotNull(value => deliveryAddress.County = value, address.County);
                    // AddressCountryCode is kept equal to CountryCode, and the Country text comes
                    // from that code's Name rather than from the imported text.
                    deliveryAddress.AddressCountryCode = deliveryAddress.CountryCode;
                    GeneralHelper.SetStringValueIfNotNull(value => deliveryAddress.Country = value, deliveryAddress.CountryCode.Name);
                    GeneralHelper.SetStringValueIfNotNull(value => deliveryAddress.PostCode = value, address.Postcode);
                    GeneralHelper.SetStringValueIfNotNull(value => deliveryAddress.TelephoneNo = value, address.Telephone);
                    GeneralHelper.SetStringValueIfNotNull(value => deliveryAddress.FaxNo = value, address.Fax);
                    GeneralHelper.SetStringValueIfNotNull(value => deliveryAddress.EmailAddress = value, address.Email);
                    GeneralHelper.SetStringValueIfNotNull(value => deliveryAddress.TaxNo = value, address.VatNumber);


                    // An imported tax code is looked up by code, and if none matches, the tax code
                    // is left as it was with no warning. With no imported tax code, the customer's
                    // default tax code is set, replacing any existing one.
                    if (address.TaxCode != null)
                    {
                        var taxCodes = Sage.Accounting.TaxModule.TaxCodesFactory.Factory.CreateNew();
                        var query = new Query();
                        query.Filters.Add(new Filter("Code", address.TaxCode));
                        taxCodes.Find(query);
                        if (taxCodes.First != null)
                        {
                            deliveryAddress.TaxCode = taxCodes.First;
                        }
                    }
                    else
                    {
                        //If address doesn't have a tax code. set to trader default
                        deliveryAddress.TaxCode = customer.DefaultTaxCode;
                    }

                    // The address is saved before its custom fields are set and before its key is
                    // read, so a new address has a key by then.
                    deliveryAddress.Update();
                    GeneralHelper.SetFields(deliveryAddress, address.CustomFields, log);
                    // The CustDeliveryAddress key becomes UniqueId, and the mapping follows the
                    // contact rule. It is stored only when an external Id exists: new addresses
                    // through UpsertWithExternalId and existing ones through UpsertWithInternalId.
                    address.UniqueId = deliveryAddress.CustDeliveryAddress.ToString();
                    if (!string.IsNullOrEmpty(address.Id))
                    {
                        if (isNew)
                        {
                            RunTime.Truth.UpsertWithExternalId(address, address.Id, address.UniqueId, profile);
                        }
                        else
                        {
                            RunTime.Truth.UpsertWithInternalId(address, address.UniqueId, address.Id, profile);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // The failed address is named in the message by the first non-empty of
                    // Description, Id and UniqueId, otherwise by Address1.
                    string propertyText;
                    if (!string.IsNullOrEmpty(address.Description))
                    {
                        propertyText = "Description '" + address.Description + "'";
                    }
                    else if (!string.IsNullOrEmpty(address.Id))
                    {
                        propertyText = "Id '" + address.Id + "'";
                    }
                    else if (!string.IsNullOrEmpty(address.UniqueId))
                    {
                        propertyText = "UniqueId '" + address.UniqueId + "'";
                    }
                    else
                    {
                        propertyText = "Address1 '" + address.Address1 + "'";
                    }

                    // The error is added to the address with the exception type name as its title.
                    // The rethrown exception keeps the original as its inner exception.
                    address.Errors.Add(new Error(ex.GetType().Name, ex.Message));
                    throw new Exception("Failed to import delivery address with " + propertyText + ": " + ex.Message, ex);
                }
            }
        }

        /// <summary>
        /// Gets a Sage <see cref="CustDeliveryAddress"/> for the specified <paramref name="address"/> from the provided <paramref name="customer"/>.
        /// <para>If an existing record isn't found, a new one is instantiated.</para>
        /// </summary>
        /// <param name="customer">The <see cref="Customer"/> for this <see cref="CustDeliveryAddress"/>.</param>
        /// <param name="address">A <see cref="Contact"/> being imported as a delivery address..</param>
        /// <param name="isNew">Whether new <see cref="CustDeliveryAddress"/> was created.</param>
        /// <returns>A Sage <see cref="CustDeliveryAddress"/></returns>
        private static CustDeliveryAddress GetCustomerDeliveryAddress(Sage.Accounting.SalesLedger.Customer customer, Contact address, out bool isNew)
        {
            CustDeliveryAddress deliveryAddress = null;
            isNew = false;
            // The key lookup comes first, and the description is tried only when there is no key
            // or nothing was found by it. An empty but non-null description is still queried.
            if (string.IsNullOrEmpty(address.UniqueId) == false)
            {
                deliveryAddress = GetCustomerDeliveryAddress(customer, "CustDeliveryAddress", address.UniqueId);
            }

            if (deliveryAddress == null && address.Description != null)
            {
                deliveryAddress = GetCustomerDeliveryAddress(customer, "Description", address.Description);
            }

            // The new address is tied to the customer but not saved here;
            // SetDeliveryAddressesOnCustomer fills it in and saves it.
            if (deliveryAddress == null)
            {
                isNew = true;
                deliveryAddress = new CustDeliveryAddress();
                deliveryAddress.Customer = customer;
            }
            return deliveryAddress;
        }

        /// <summary>
        /// Gets the <see cref="CustomerContact"/> record using the specified <paramref name="uniqueId"/>.
        /// </summary>
        /// <param name="customer"></param>
        /// <param name="uniqueId"></param>
        /// <returns></returns>
        private static CustomerContact GetContact(Sage.Accounting.SalesLedger.Customer customer, string uniqueId)
        {
            CustomerContact contact = null;
            long uniqueLong;
            // A key that is not a whole number finds nothing, and no scan is made. Keys are
            // compared as text, so '012' parses but does not equal a key printed as '12'.
            if (long.TryParse(uniqueId, out uniqueLong))
            {
                foreach (CustomerContact customerContact in customer.Contacts)
                {
                    if (customerContact.SLCustomerContactDbKey.ToString().Equals(uniqueId))
                    {
                        contact = customerContact;
                        break;
                    }
                }
            }
            return contact;
        }

        /// <summary>
        /// Gets the <see cref="CustDeliveryAddress"/> record using the specified <paramref name="field"/> and <paramref name="value"/>.
        /// </summary>
        /// <param name="customer"></param>
        /// <param name="field"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        private static CustDeliveryAddress GetCustomerDeliveryAddress(Sage.Accounting.SalesLedger.Customer customer, string field, string value)
        {
            CustDeliveryAddress deliveryAddress = null;
            var addresses = new CustDeliveryAddresses();
            var query = new Query();
            // Filters by the customer's account key plus one field named by the caller, either
            // CustDeliveryAddress or Description. Returns the first result, or null.
            query.Filters.Add(new Filter("CustomerDbKey", customer.SLCustomerAccount));
            query.Filters.Add(new Filter(field, value));
            addresses.Find(query);
            if (addresses.First != null)
            {
                deliveryAddress = addresses.First;
            }
            return deliveryAddress;
        }

        /// <summary>
        /// Gets the salutation matching the provided title or creates a new one.
        /// </summary>
        /// <param name="title"></param>
        /// <returns></returns>
        public static Sage.Accounting.Common.Salutation GetSalutation(string title)
        {
            if (!string.IsNullOrEmpty(title))
            {
                // The title is tried as a code exactly, then with a trailing full stop, e.g. Mr
                // then Mr., and only then is a new salutation created.
                var salutation = Sage.Accounting.Common.SalutationFactory.Factory.FetchWithSalutationCode(title);
                if (salutation == null)
                {
                    salutation = Sage.Accounting.Common.SalutationFactory.Factory.FetchWithSalutationCode(title + ".");
                }

                if (salutation == null)
                {
                    salutation = AddSalutation(title);
                }

                return salutation;
            }
            // An empty or null title gives the salutation fetched by key zero, and nothing is
            // created.
            return Sage.Accounting.Common.SalutationFactory.Factory.Fetch((DbKey)0L);
        }

        /// <summary>
        /// Adds a new salutation.
        /// </summary>
        /// <param name="title"></param>
        /// <returns></returns>
        public static Sage.Accounting.Common.Salutation AddSalutation(string title)
        {
            if (!string.IsNullOrEmpty(title))
            {
                // The title becomes both code and description, is not made the default, and is
                // saved at once, so a later GetSalutation finds it by code.
                var salutation = Sage.Accounting.Common.SalutationFactory.Factory.CreateNew();
                salutation.Code = title;
                salutation.Description = title;
                salutation.IsDefault = false;
                salutation.Update();
                return salutation;
            }
            // An empty title creates nothing and returns the same key-zero salutation as
            // GetSalutation.
            return Sage.Accounting.Common.SalutationFactory.Factory.Fetch((DbKey)0L);
        }

        /// <summary>
        /// Get the <see cref="PersistentSLCustomerDocument"/> for the specified <paramref name="customerKey"/> 
        /// and <paramref name="documentTypeKey"/>.
        /// </summary>
        /// <param name="customerKey">The <see cref="DbKey"/> of the <see cref="Customer"/>.</param>
        /// <param name="documentTypeKey">The <see cref="DbKey"/> of the <see cref="PersistentSYSDocumentType"/>.</param>
        /// <returns></returns>
        public static PersistentSLCustomerDocument GetCustomerDocument(DbKey customerKey, DbKey documentTypeKey)
        {
            var documents = new PersistentSLCustomerDocuments();
            var query = new Query();
            // Returns the first document record for this customer and document type, or null when
            // the customer has none.
            query.Filters.Add(new Filter("SLCustomerAccountDbKey", customerKey));
            query.Filters.Add(new Filter("SYSDocumentTypeDbKey", documentTypeKey));
            documents.Find(query);
            return documents.First;
        }

        /// <summary>
        /// Set the layout for the specified <paramref name="documentType"/> record.
        /// </summary>
        /// <param name="customerKey">The <see cref="DbKey"/> of the <see cref="Customer"/>.</param>
        /// <param name="layoutName">The name of the layout.</param>
        /// <param name="documentType">The name of the <see cref="PersistentSYSDocumentLayoutVersion"/>.</param>
        /// <param name="log"></param>
        public static void SetCustomerDocumentLayout(DbKey customerKey, string layoutName,
            string documentType, ILog log)
        {
            // The layout is resolved first, then the document type, then the customer's document
            // record. A missing layout or type is logged as a warning, so log must be non-null on
            // those paths.
            PersistentSYSDocumentLayoutVersion documentLayout = GeneralHelper.GetDocumentLayout(layoutName);
            if (documentLayout != null)
            {
                PersistentSYSDocumentType docType = GeneralHelper.GetDocumentType(documentType);
                if (docType != null)
                {
                    PersistentSLCustomerDocument document = GetCustomerDocument(customerKey, docType.SYSDocumentType);
                    // A customer without a document record for this type is left unchanged, and no
                    // warning is logged.
                    if (document != null)
                    {
                        document.SYSDocumentLayoutVersion = documentLayout;
                        // The save passes UpdateFlags.IgnoreWarnings so that warnings raised while
                        // saving do not stop the layout change.
                        document.Update(Sage.ObjectStore.UpdateFlags.IgnoreWarnings);
                    }
                }
                else
                {
                    log.Warning("The '" + documentType + "' document type was not found. " + documentType + " layout not set.");
                }
            }
            else
            {
                log.Warning("The " + documentType + " layout '" + layoutName + "' was not found. " + documentType + " layout not set.");
            }
        }
    }
}
