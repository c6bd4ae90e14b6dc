using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using Quaberia.Core.Extensions;

namespace Quaberia.ERP.SageEvolutionV7.Helpers
{
    /// <summary>
    /// Static helpers that resolve, match and generate customer codes against the Sage customer
    /// list.
    /// </summary>
    public static class CustomerHelper
    {
        /// <summary>
        /// Checks to see if the provided customer already exists
        /// in Sage 200 Evolution.
        /// </summary>
        /// <param name="customer">The Quaberia customer details.</param>
        /// <param name="error">An error message if the provided customer does not exist.</param>
        /// <returns>True if the customer exists, otherwise false.</returns>
        public static bool CheckCustomerExists(Model.Customer customer, out string error)
        {
            if (customer == null)
            {
                error = "A customer must be provided";
                return false;
            }

            // The customer code can be null here if the Quaberia record has a null
            // or blank ExternalId.
            if (string.IsNullOrEmpty(customer.Code))
            {
                if (string.IsNullOrEmpty(customer.ExternalId))
                {
                    error = "A customer Code or ExternalId must be provided";
                    return false;
                }
                // Looks up a previously stored mapping from this ExternalId to a Sage code under
                // the active workflow; an empty result means no mapping was found.
                customer.Code = Quaberia.Core.RunTime.Truth.GetInternalId(customer, customer.ExternalId, Quaberia.Core.RunTime.ActiveWorkflow.Id);
                if (string.IsNullOrEmpty(customer.Code))
                {
                    error = "No customer was found with ExternalId '" + customer.ExternalId + "', and no Code was provided";
                    return false;
                }
            }

            // FindByCode returns -1 when the code is absent; any other value is treated as found.
            int result = Pastel.Evolution.Customer.FindByCode(customer.Code);
            if (result == -1)
            {
                error = "No customer was found in Sage with Code '" + customer.Code + "'";
                return false;
            }
            else
            {
                error = string.Empty;
                return true;
            }
        }

        /// <summary>
        /// Fills customer.Code from the stored ExternalId mapping first, and only then from the
        /// match fields. Returns true when a code was set; throws when several Sage customers
        /// match.
        /// </summary>
        public static bool MatchCustomer(Model.Customer customer, List<Objects.MatchFieldsEnum> matchFields, Core.Interfaces.ILog log)
        {
            if (customer == null)
            {
                throw new ArgumentNullException("A customer must be provided");
            }

            // An existing Code is never replaced; matching only runs when Code is empty.
            if (string.IsNullOrEmpty(customer.Code) && !string.IsNullOrEmpty(customer.ExternalId))
            {
                // Try to match to this Sage customer by ExternalId
                customer.Code = Core.RunTime.Truth.GetInternalId(customer, customer.ExternalId, Core.RunTime.ActiveWorkflow.Id);
                if (!string.IsNullOrEmpty(customer.Code))
                {
                    log.Debug($"Found matching customer {customer.Code} based on ExternalId {customer.ExternalId}", Core.Objects.LogLevelEnum.Task);
                }
                else
                {
                    log.Debug($"No matching customer found based on ExternalId {customer.ExternalId}", Core.Objects.LogLevelEnum.Task);
                }
            }

            // Field matching is skipped whenever the ExternalId lookup already produced a code.
            if (string.IsNullOrEmpty(customer.Code) && matchFields != null && matchFields.Count > 0)
            {
                // Try to match the customer to a Sage customer based on the chosen match fields
                string criteria = BuildMatchCriteria(customer, matchFields);

                // Every chosen field must be equal at once, so adding fields narrows the match.
                DataTable matchedCustomers = Pastel.Evolution.Customer.List(criteria);
                // Only an unambiguous single row is accepted; zero rows leave Code empty and the
                // method returns false.
                if (matchedCustomers.Rows.Count == 1)
                {
                    customer.Code = matchedCustomers.Rows[0]["Account"].ToString();
                    log.Debug($"Found matching customer {customer.Code} where {criteria}", Core.Objects.LogLevelEnum.Task);
                }
                else if (matchedCustomers.Rows.Count > 1)
                {
                    throw new Exception($"More than one matching customer was found where {criteria}");
                }
                else
                {
                    log.Debug($"No matching customer found based on the match fields: {string.Join(", ", matchFields)}", Core.Objects.LogLevelEnum.Task);
                }
            }

            return !string.IsNullOrEmpty(customer.Code);
        }

        /// <summary>
        /// Joins one equality clause per chosen field with AND, e.g. Telephone and EmailAddress
        /// give "Telephone = '...' AND EMail = '...'".
        /// </summary>
        private static string BuildMatchCriteria(Model.Customer customer, List<Objects.MatchFieldsEnum> matchFields)
        {
            List<string> matchCriteria = new List<string>();

            // Match fields without a case here add no clause. If none add one, the criteria string
            // is empty.
            foreach (var matchField in matchFields)
            {
                switch (matchField)
                {
                    case Objects.MatchFieldsEnum.Description:
                        matchCriteria.Add(GetMatchCriteria(matchField, "Name", customer.Description));
                        break;
                    case Objects.MatchFieldsEnum.Telephone:
                        matchCriteria.Add(GetMatchCriteria(matchField, "Telephone", customer.Telephone));
                        break;
                    case Objects.MatchFieldsEnum.CellPhone:
                        // CellPhone and Fax are compared against the Fax1 and Fax2 columns.
                        matchCriteria.Add(GetMatchCriteria(matchField, "Fax1", customer.CellPhone));
                        break;
                    case Objects.MatchFieldsEnum.Fax:
                        matchCriteria.Add(GetMatchCriteria(matchField, "Fax2", customer.Fax));
                        break;
                    case Objects.MatchFieldsEnum.EmailAddress:
                        matchCriteria.Add(GetMatchCriteria(matchField, "EMail", customer.EmailAddress));
                        break;
                    case Objects.MatchFieldsEnum.Webpage:
                        matchCriteria.Add(GetMatchCriteria(matchField, "cWebPage", customer.Webpage));
                        break;
                    case Objects.MatchFieldsEnum.PostalCode:
                        // PostalAddress must be non-null when PostalCode is a chosen match field.
                        matchCriteria.Add(GetMatchCriteria(matchField, "PostPC", customer.PostalAddress.PostalCode));
                        break;
                }
            }

            return string.Join(" AND ", matchCriteria);
        }

        /// <summary>
        /// Throws rather than skipping an empty value, so a partly filled customer is never matched
        /// on fewer fields than configured.
        /// </summary>
        private static string GetMatchCriteria(Objects.MatchFieldsEnum matchField, string dbField, string matchValue)
        {
            if (!string.IsNullOrEmpty(matchValue))
            {
                // Single quotes are doubled so a value such as O'Neil stays inside the quoted
                // literal.
                return $"{dbField} = '{matchValue.Replace("'", "''")}'";
            }

            throw new Exception($"The task is set to match customers based on {matchField}, but no value was provided for this field");
        }

        /// <summary>
        /// Returns the first free code made of the alphabetic segment plus a zero-padded counter,
        /// optionally shaped by the mask. Returns an empty string if every option up to
        /// CodeMaxLength characters is taken.
        /// </summary>
        public static string GenerateAccountReference(string alphabeticSeg, int alphabeticCount, int numericCount, string mask, int initialCounter = 1)
        {
            // Apply the conventions to the alphanumeric segment if necessary (i.e., if the segment
            // is too long or too short).  The length of the segment is based on the mask.
            string accountReference = string.Empty;

            string segment = alphabeticSeg;
            // A short segment gives its unused letter slots to the numeric part, e.g. "AB" with 4
            // letters and 2 digits becomes 2 letters and 4 digits.
            if (segment.Length < alphabeticCount)
            {
                numericCount += alphabeticCount - segment.Length;
                alphabeticCount = alphabeticSeg.Length;
            }
            else if (segment.Length > alphabeticCount)
            {
                segment = segment.Substring(0, alphabeticCount);
            }

            // Set a max for the numeric segment, i.e., if the max for numeric for an
            // 8-char reference is 6 then set 999999 as the max (as an integer so that
            // the below loop will run no more than 6 times).
            int numericSegmentMax = 0;
            if (numericCount > 0)
            {
                // numericCount must stay at 9 or less here or Convert.ToInt32 overflows; 9 digits
                // give 999999999.
                numericSegmentMax = Convert.ToInt32(new string('9', numericCount));
            }

            // Set up a loop from 1 up to 999999 (for example).  Identify the first option
            // that produces an account reference which does not already exist and use this
            // as the next Customer.Code.
            int counter = initialCounter;
            // When numericCount is 0 the maximum is 0, so the loop runs no times once
            // initialCounter is 1 or more.
            for (int i = initialCounter; i <= numericSegmentMax; i++)
            {
                counter = i;
                string testReference = segment;
                if (numericCount > 0)
                {
                    // Pads the counter to numericCount digits, e.g. i = 7 with 4 digits gives
                    // "0007".
                    testReference += new string('0', numericCount - i.ToString().Length) + i.ToString();
                }
                if (!string.IsNullOrEmpty(mask))
                {
                    testReference = testReference.FormatWithMask(mask, Consts.CodeMaskWildcard);
                }

                int result = Pastel.Evolution.Customer.FindByCode(testReference);
                if (result == -1)
                {
                    accountReference = testReference;
                    break;
                }
            }

            // Repeat the loop if necessary - if no new reference was identified, reduce the
            // alphanumeric space by 1 and add one to the numeric space in the account reference
            // and keep going down to a limit of 3 alaphanumeric characters if necessary.
            if (string.IsNullOrEmpty(accountReference))
            {
                int totalRefLength = alphabeticCount + numericCount;
                // Stops when there are no letters left and the length has reached CodeMaxLength.
                if (alphabeticCount > 0 || totalRefLength < Consts.CodeMaxLength)
                {
                    if (totalRefLength < Consts.CodeMaxLength)
                    {
                        // Try using an additional numeric character
                        accountReference = GenerateAccountReference(alphabeticSeg, alphabeticCount, numericCount + 1, mask, counter + 1);
                    }
                    else
                    {
                        // Try losing an alphabetic character
                        accountReference = GenerateAccountReference(alphabeticSeg, alphabeticCount - 1, numericCount + 1, mask, counter + 1);
                    }
                }
            }

            return accountReference;
        }

        /// <summary>
        /// Picks the name source for generated codes. The result is upper-cased with all whitespace
        /// removed, e.g. "Acme Foods" becomes "ACMEFOODS".
        /// </summary>
        public static string GetAlphabeticCodeSegment(Model.Customer record, Quaberia.ERP.SageEvolutionV7.Objects.CodeGenerationConventionEnum accountReferenceConvention)
        {
            string alphabeticSeg = string.Empty;

            switch (accountReferenceConvention)
            {
                case Objects.CodeGenerationConventionEnum.DescriptionOtherwiseContactPerson:
                    if (!string.IsNullOrEmpty(record.Description))
                    {
                        alphabeticSeg = record.Description;
                    }
                    else
                    {
                        alphabeticSeg = record.ContactPerson;
                    }
                    break;
                case Objects.CodeGenerationConventionEnum.DescriptionOtherwiseAddressee:
                    if (!string.IsNullOrEmpty(record.Description))
                    {
                        alphabeticSeg = record.Description;
                    }
                    else
                    {
                        alphabeticSeg = record.Addressee;
                    }
                    break;
                case Objects.CodeGenerationConventionEnum.ContactPerson:
                    alphabeticSeg = record.ContactPerson;
                    break;
                case Objects.CodeGenerationConventionEnum.Addressee:
                    alphabeticSeg = record.Addressee;
                    break;
            }

            // A null source field (for example no ContactPerson) gives an empty segment here.
            return Regex.Replace((alphabeticSeg ?? string.Empty).ToUpper(), @"\s+", string.Empty);
        }
    }
}
