/*
 * Resolves the Sage 50 account reference for a supplier being imported, and reads single fields
 * from existing supplier records. GetAccountReference tries several sources in turn: the
 * supplier's own reference, a stored mapping from Truth keyed by external Id and profile, then a
 * match against existing purchase ledger records on the configured fields (optionally also on
 * currency). As a last resort it generates an unused alphabetic-plus-numeric code and, when the
 * supplier has an Id, records it through Truth. The other public methods each create a
 * PurchaseRecord, set ACCOUNT_REF, call Find(false) and read one field or the found flag.
 */
using System;
using System.Collections.Generic;
using WeltaFen.Objects;
using Quaberia.Core;
using Quaberia.Core.Extensions;
using static Quaberia.Core.RunTime;

namespace WeltaFen.Sage50.Helpers
{
    public static class SupplierHelper
    {
        /// <summary>
        /// Each later step runs only while accRef is still null or empty, so the first source that
        /// yields a value wins. If nothing fills it and auto-generation is off, the caller gets
        /// that null or empty value back.
        /// </summary>
        public static string GetAccountReference(SageDataObject120.WorkSpace ws, Supplier supplier, string profile, List<Sage50.Objects.MatchFieldsEnum> matchFields, bool matchCurrency, CurrencyCollection currencies, Quaberia.Core.Objects.ReferenceGenerationSettings accountReferenceGenerationSettings)
        {
            var accRef = supplier.AccountReference;

            // Only a reference supplied on the supplier is length-checked here; an over-long one
            // aborts the import instead of being truncated.
            if (!string.IsNullOrEmpty(accRef) && accRef.Length > Global.AccountReferenceLength)
                throw new Exception(string.Format("Unable to import supplier - account reference is too long: Id {0}", supplier.Id));

            if (string.IsNullOrEmpty(accRef) && !string.IsNullOrEmpty(supplier.Id))
                accRef = Truth.GetInternalId(supplier, supplier.Id, profile);

            // An empty matchFields list skips matching entirely, which also guarantees
            // MatchAccount can read matchFields[0].
            if (string.IsNullOrEmpty(accRef) && matchFields.Count > 0)
            {
                // Can we match on currency?
                int? matchCurrencyId = null;
                // The currency filter applies only when all three conditions hold; otherwise
                // matchCurrencyId stays null and candidate records are not checked on CURRENCY. A
                // currency code not found in the collection throws rather than silently dropping
                // the filter.
                if (matchCurrency && !string.IsNullOrEmpty(supplier.Currency) && currencies != null)
                {
                    int tmpCurrencyId;
                    if (!currencies.FindNumberByCode(supplier.Currency, out tmpCurrencyId))
                        throw new Exception(string.Format("Couldn't find a currency with code {0}", supplier.Currency));

                    matchCurrencyId = tmpCurrencyId;
                }

                accRef = MatchAccount(ws, supplier, matchFields, matchCurrencyId);
            }

            if (string.IsNullOrEmpty(accRef) && accountReferenceGenerationSettings.AutoGenerateAccountReference)
            {
                // Generate a new AccountRef for a supplier

                var companyName = GetAccountReferenceConvention(supplier, accountReferenceGenerationSettings.AccountReferenceConvention);

                accRef = GenerateCustomerAccountRef(ws, companyName, accountReferenceGenerationSettings, supplier.Id);

                // If this Supplier has an external Id, log the SelesAccountRef in Quaberia
                if (!string.IsNullOrEmpty(supplier.Id))
                    Truth.InsertRecord(supplier, accRef, supplier.Id, profile);
            }

            return accRef;
        }

        /// <summary>
        /// Builds the text a generated reference starts from. The invoice address FullName is used
        /// to detect a CompanyName that is only the person's name; e.g. CompanyName "Jane Smith"
        /// equal to FullName "Jane Smith" falls through to the forename/surname join.
        /// </summary>
        private static string GetAccountReferenceConvention(Supplier supplier, Quaberia.Core.Objects.GenerateAccountReferenceConventionTypeEnum accountReferenceConvention)
        {
            var accRef = string.Empty;
            var companyName = supplier.SupplierInvoiceAddress.FullName;

            switch (accountReferenceConvention)
            {

                case Quaberia.Core.Objects.GenerateAccountReferenceConventionTypeEnum.CompanyOtherwiseFullname:
                    accRef = supplier.GetCompanyName();
                    break;

                case Quaberia.Core.Objects.GenerateAccountReferenceConventionTypeEnum.CompanyOtherwiseForenameSurname:
                    if (!string.IsNullOrEmpty(supplier.CompanyName) && supplier.CompanyName != companyName)
                        accRef = supplier.CompanyName;
                    else
                        accRef = string.Join(" ", new string[] { supplier.SupplierInvoiceAddress.Forename, supplier.SupplierInvoiceAddress.Surname });

                    break;

                case Quaberia.Core.Objects.GenerateAccountReferenceConventionTypeEnum.CompanyOtherwiseSurnameFullname:
                    if (!string.IsNullOrEmpty(supplier.CompanyName) && supplier.CompanyName != companyName)
                        accRef = supplier.CompanyName;
                    else
                        accRef = string.Join(" ", new string[] { supplier.SupplierInvoiceAddress.Surname, supplier.SupplierInvoiceAddress.Forename });

                    break;

                case Quaberia.Core.Objects.GenerateAccountReferenceConventionTypeEnum.ForenameSurname:
                    accRef = string.Join(" ", new string[] { supplier.SupplierInvoiceAddress.Forename, supplier.SupplierInvoiceAddress.Surname });
                    break;

                case Quaberia.Core.Objects.GenerateAccountReferenceConventionTypeEnum.SurnameForename:
                    accRef = string.Join(" ", new string[] { supplier.SupplierInvoiceAddress.Surname, supplier.SupplierInvoiceAddress.Forename });
                    break;

                default:
                    break;
            }

            // This also covers the default branch and blank name parts: string.Join treats null
            // parts as empty, so two null names give " ", which is whitespace and falls back to
            // CompanyName. That may itself be empty, in which case generation throws.
            if (string.IsNullOrWhiteSpace(accRef))
                accRef = supplier.CompanyName;

            return accRef;
        }

        /// <summary>
        /// Searches using only the first match field, then checks each record it finds against
        /// every field through the PurchaseData overload. Returns an empty string when no record
        /// matches fully.
        /// </summary>
        private static string MatchAccount(SageDataObject120.WorkSpace ws, Supplier supplier, List<Sage50.Objects.MatchFieldsEnum> matchFields, int? matchCurrencyId)
        {
            string accRef = string.Empty;
            var pd = (SageDataObject120.PurchaseData)ws.CreateObject("PurchaseData");

            var firstMatchField = matchFields[0];
            var field = firstMatchField.ToString();

            var matchValue = GetMatchValue(supplier, firstMatchField);

            // The search value is padded with spaces to the field's Length before
            // FindFirst/FindNext. A value longer than the field, or null, cannot match, so the
            // search ends early; e.g. with length 8, "AB" is searched as "AB" plus six spaces.
            var searchField = pd.Fields.Item(field);
            if (matchValue == null || matchValue.Length > searchField.Length)
                return accRef;

            if (pd.FindFirst(field, matchValue.PadRight((int)searchField.Length)))
            {
                // Search the matching field list using the first field
                accRef = MatchAccount(pd, supplier, matchFields, matchCurrencyId);

                // FindNext keeps moving to further records with the same first-field value until
                // one matches fully or no more are found.
                if (string.IsNullOrEmpty(accRef))
                {
                    // If we found any records, try the other matching records
                    while (pd.FindNext(field, matchValue.PadRight((int)searchField.Length))
                                && string.IsNullOrEmpty(accRef))
                    {
                        accRef = MatchAccount(pd, supplier, matchFields, matchCurrencyId);
                    }
                }
            }

            return accRef;
        }

        /// <summary>
        /// Checks the record pd is currently positioned on. Every field in the list must equal the
        /// supplier's value, the first field included, with plain string equality.
        /// </summary>
        private static string MatchAccount(SageDataObject120.PurchaseData pd, Supplier supplier, List<Sage50.Objects.MatchFieldsEnum> matchFields, int? matchCurrencyId)
        {
            string accRef = string.Empty;

            bool foundMatch = true;

            foreach (var field in matchFields)
            {
                var foundValue = FieldHelper.GetString(pd.Fields, field.ToString());
                var matchValue = GetMatchValue(supplier, field);

                if (foundValue != matchValue)
                {
                    foundMatch = false;
                    break;
                }
            }

            // If we've not found a match, fail straight away (without checking matchCurrencyId)
            if (foundMatch == true && matchCurrencyId.HasValue)
            {
                // Check the match currency id
                foundMatch = FieldHelper.GetInt(pd.Fields, "CURRENCY") == matchCurrencyId.Value;
            }

            // ACCOUNT_REF is read only after both the field comparison and any currency check have
            // passed.
            if (foundMatch)
                // We've found our match
                accRef = FieldHelper.GetString(pd.Fields, "ACCOUNT_REF");

            return accRef;
        }

        /// <summary>
        /// Translates a match field into the supplier property it is compared with: ADDRESS_5 uses
        /// the postcode and CONTACT_NAME uses supplier.Name. Members not listed return an empty
        /// string. DUNS_NUMBER throws, which aborts the whole account lookup.
        /// </summary>
        private static string GetMatchValue(Supplier supplier, Sage50.Objects.MatchFieldsEnum matchField)
        {
            var matchValue = string.Empty;

            switch (matchField)
            {
                case Sage50.Objects.MatchFieldsEnum.E_MAIL:
                    matchValue = supplier.Email;
                    break;

                case Sage50.Objects.MatchFieldsEnum.NAME:
                    matchValue = supplier.CompanyName;
                    break;

                case Sage50.Objects.MatchFieldsEnum.ADDRESS_1:
                    matchValue = supplier.SupplierInvoiceAddress.Address1;
                    break;

                case Sage50.Objects.MatchFieldsEnum.ADDRESS_5:
                    matchValue = supplier.SupplierInvoiceAddress.Postcode;
                    break;

                case Sage50.Objects.MatchFieldsEnum.CONTACT_NAME:
                    matchValue = supplier.Name;
                    break;

                case Sage50.Objects.MatchFieldsEnum.DUNS_NUMBER:
                    throw new Exception("Cannot match supliers based on DUNS number");

                case Sage50.Objects.MatchFieldsEnum.TELEPHONE:
                    matchValue = supplier.SupplierInvoiceAddress.Telephone;
                    break;
            }

            return matchValue;
        }

        /// <summary>
        /// Generate a new Supplier Account Reference.
        /// </summary>
        private static string GenerateCustomerAccountRef(SageDataObject120.WorkSpace ws, string companyName, Quaberia.Core.Objects.ReferenceGenerationSettings accountReferenceGenerationSettings, string supplierId)
        {
            // A blank base text cannot produce a reference, so the import fails with the supplier
            // Id in the message.
            if (string.IsNullOrWhiteSpace(companyName))
                throw new Exception(string.Format("Unable to import supplier - No account reference was provided and no Company Name or Contact was present to auto generate the A/C from. Id {0}", supplierId));

            // Characters matched by the configured Regex are removed before cleaning. The result
            // can end up shorter than AlphabeticLength, a case the overload handles.
            companyName = accountReferenceGenerationSettings.Regex.Replace(companyName, string.Empty);

            // Clean-up the Generated Account Reference
            companyName = GeneralHelper.CleanCompanyName(companyName);

            // Probing always starts from counter 1.
            return GenerateCustomerAccountRef(
                        ws,
                        companyName,
                        accountReferenceGenerationSettings.AlphabeticLength,
                        accountReferenceGenerationSettings.NumericLength,
                        accountReferenceGenerationSettings.Mask,
                        1);
        }

        /// <summary>
        /// Builds candidates from the first alphabeticCount characters of the name plus a
        /// zero-padded counter, and probes PurchaseRecord for each until one is free. For example,
        /// "ACME" with 3 letters and 3 digits tries "ACM001", "ACM002" and so on up to "ACM999".
        /// </summary>
        private static string GenerateCustomerAccountRef(SageDataObject120.WorkSpace ws, string companyName, int alphabeticCount, int numericCount, string mask, int initialCounter)
        {
            string accountRef = string.Empty;
            var pr = (SageDataObject120.PurchaseRecord)ws.CreateObject("PurchaseRecord");
            string alphabeticPart;

            // A name shorter than alphabeticCount passes its unused letter slots to the numeric
            // part to keep the length; e.g. "AB" with 3+3 gives "AB" plus 4 digits, starting at
            // "AB0001".
            if (companyName.Length < alphabeticCount)
            {
                alphabeticPart = companyName.Substring(0, companyName.Length);
                numericCount = numericCount + (alphabeticCount - companyName.Length);
            }

            else
            {
                alphabeticPart = companyName.Substring(0, alphabeticCount);
            }

            // The maxNumericValue is the maximum numeric value (given the target total account ref length)
            int maxNumericValue = 0;

            // numericCount 3 gives 999. With numericCount 0 the maximum stays 0, so a loop
            // starting at 1 runs no iterations and the widening step below takes over.
            if (numericCount > 0)
                maxNumericValue = Convert.ToInt32(new string('9', numericCount));

            var accRefField = pr.Fields.Item("ACCOUNT_REF");

            int lastIteratedCounterValue = initialCounter;

            for (int counter = initialCounter; counter <= maxNumericValue; counter++)
            {
                // Record the last iterated counter value
                lastIteratedCounterValue = counter;

                // Start with the alphabetic part of the acc ref
                var newAccountRef = alphabeticPart;

                if (numericCount > 0)
                {
                    // Create the numeric part of the account refererence, based on the current counter value, padded with zeros
                    newAccountRef = newAccountRef + new string('0', numericCount - counter.ToString().Length) + counter.ToString();
                }

                // If we've generated a mask, do this (the mask will mean we'll always fit into the account reference size)
                if (!string.IsNullOrEmpty(mask))
                    newAccountRef = newAccountRef.FormatWithMask(mask);

                // Check that the newly generated account reference doesn't already exist
                accRefField.Value = newAccountRef;

                // Find(false) returning false means no supplier record has this ACCOUNT_REF, so
                // the candidate is free.
                if (!pr.Find(false))
                {
                    // We've found a gap!
                    accountRef = newAccountRef;
                    break;
                }
            }

            // When every counter is taken, the numeric part grows by one digit. While the total is
            // below Global.AccountReferenceLength a digit is added; at the limit a letter is
            // traded for a digit. The counter resumes after the last value tried, so after
            // "ACM999" the next candidate is "ACM1000", or "AC1000" at the limit.
            if (accountRef.Length == 0)
            {
                var totalLength = alphabeticCount + numericCount;

                // Recursion stops once there are no letters left to trade and the total has
                // reached the limit; accountRef then stays empty.
                if (alphabeticCount > 0 || totalLength < Global.AccountReferenceLength)
                {
                    if (totalLength < Global.AccountReferenceLength)
                        accountRef = GenerateCustomerAccountRef(ws, companyName, alphabeticCount, numericCount + 1, mask, lastIteratedCounterValue + 1);
                    else
                        accountRef = GenerateCustomerAccountRef(ws, companyName, alphabeticCount - 1, numericCount + 1, mask, lastIteratedCounterValue + 1);
                }
            }

            // The returned reference is upper-cased; an exhausted search returns an empty string.
            return accountRef.ToUpper();
        }

        /// <summary>
        /// Returns true only when a purchase record with this reference exists. A null reference
        /// and any exception both give false.
        /// </summary>
        public static Boolean IsValidPurchase(SageDataObject120.WorkSpace ws, string AccountRef)
        {
            try
            {
                if (AccountRef != null)
                {
                    Boolean valid;
                    SageDataObject120.PurchaseRecord pr;

                    pr = (SageDataObject120.PurchaseRecord)ws.CreateObject("PurchaseRecord");
                    FieldHelper.SetField(pr.Fields, "ACCOUNT_REF", AccountRef);
                    valid = pr.Find(false);
                    return valid;
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Get the Currency Id for a Supplier. 
        /// If fails, then it will return the Base Currency.
        /// </summary>
        public static int GetCurrency(SageDataObject120.WorkSpace ws, string AccountRef)
        {
            // The base currency is read before the try block, so a missing record or a failed
            // lookup returns it. An exception from GetBaseCurrency itself is not caught.
            int currency = CurrencyHelper.GetBaseCurrency(ws);

            try
            {
                SageDataObject120.PurchaseRecord pr = (SageDataObject120.PurchaseRecord)ws.CreateObject("PurchaseRecord");
                FieldHelper.SetField(pr.Fields, "ACCOUNT_REF", AccountRef);

                if (pr.Find(false))
                    currency = FieldHelper.GetInt(pr.Fields, "CURRENCY");

                return currency;
            }
            catch (Exception)
            {
                return currency;
            }
        }

        /// <summary>
        /// Returns the given reference unchanged if present; otherwise looks up the Truth mapping
        /// for the id under the profile. The result may still be null or empty.
        /// </summary>
        public static string GetAccountRefIfBlank(string accountReference, string id, string profile)
        {
            if (!string.IsNullOrEmpty(accountReference))
                return accountReference;

            if (!string.IsNullOrEmpty(id))
                accountReference = Truth.GetInternalId(new Supplier(), id, profile);

            return accountReference;
        }

        /// <summary>
        /// Unlike GetCurrency, this returns 0 when no record is found and lets exceptions
        /// propagate.
        /// </summary>
        public static int GetSupplierCurrency(SageDataObject120.WorkSpace workspace, string accountReference)
        {
            var currency = 0;

            var pr = (SageDataObject120.PurchaseRecord)workspace.CreateObject("PurchaseRecord");
            FieldHelper.SetField(pr.Fields, "ACCOUNT_REF", accountReference);

            if (pr.Find(false))
                currency = FieldHelper.GetInt(pr.Fields, "CURRENCY");

            return currency;
        }

        /// <summary>
        /// Null means the record was not found or the lookup failed, which lets callers tell these
        /// cases apart from a stored DEF_TAX_CODE value.
        /// </summary>
        public static int? GetTaxCode(SageDataObject120.WorkSpace ws, string accRef)
        {
            int? taxCode = null;
            try
            {
                SageDataObject120.PurchaseRecord pr = (SageDataObject120.PurchaseRecord)ws.CreateObject("PurchaseRecord");

                FieldHelper.SetField(pr.Fields, "ACCOUNT_REF", accRef);
                if (pr.Find(false))
                    taxCode = FieldHelper.GetInt(pr.Fields, "DEF_TAX_CODE");
            }
            catch { }

            return taxCode;
        }
    }
}
