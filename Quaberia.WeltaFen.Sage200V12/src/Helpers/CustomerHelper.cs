/*
 * Resolves, matches and generates Sage 200 sales ledger account references for incoming customers.
 * It also writes incoming contacts, contact values, roles, delivery addresses, price bands,
 * salutations and document layouts onto Sage customer objects. GetAccountReference tries a
 * supplied reference, then a mapped internal id, then a database match built by MatchAccount and
 * AddMatchFilterAndJoin, and last a reference from GenerateCustomerAccountRef.
 * SetContactsOnCustomer and SetDeliveryAddressesOnCustomer each find or create the Sage record,
 * copy the incoming fields and, when an external Id is present, record the pairing of that Id and
 * the Sage key through the Truth upsert calls. Several steps also write back to the incoming
 * objects, filling UniqueId, Description, Id and Errors for the caller to read.
 */
using Sage.Accounting;
using Sage.Accounting.Common;
using Sage.Accounting.PriceBook;
using Sage.Accounting.SalesLedger;
using Sage.Accounting.SOP;
using Sage.Accounting.SystemManager;
using Sage.Accounting.TaxModule;
using Sage.Common.Data;
using Sage.Common.DataAccess;
using Sage.ObjectStore;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Consts = WeltaFen.Sage200V10.Consts;
using WeltaFen.Sage200V10.Helpers;
using WeltaFen.Sage200V10.Objects;
using Quaberia.Core.Exceptions;
using Quaberia.Core.Extensions;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace WeltaFen.Sage200V12.Helpers
{
    /// <summary>
    /// Holds no fields; every method works only on its arguments and on Sage collections or
    /// factories it queries or creates.
    /// </summary>
    static class CustomerHelper
    {
        /// <summary>
        /// Picks the reference in a fixed order and stops at the first non-empty result: the
        /// customer's own AccountReference, then the internal id stored against customer.Id for
        /// this profile, then an existing Sage account found by the match fields, then a generated
        /// one. The result can still be empty, for example when sageAutoGenerateAccountReference is
        /// true or generation is switched off, and the caller must handle that.
        /// </summary>
        public static string GetAccountReference(Sage.Accounting.Application mmsApp, string profile, WeltaFen.Objects.Customer customer, ReferenceGenerationSettings referenceGenerationSettings, List<MatchFieldsEnum> matchFields, bool sageAutoGenerateAccountReference, ILog log)
        {
            var reference = customer.AccountReference;
            if (!string.IsNullOrEmpty(reference))
            {
                // A supplied reference of exactly Consts.AccountReferenceLength characters is
                // accepted; one character more aborts this customer with an exception.
                if (reference.Length > Consts.AccountReferenceLength)
                {
                    throw new Exception(String.Format("Unable to import customer - account reference is too long: Id {0}", customer.Id));
                }
            }
            else if (!string.IsNullOrEmpty(customer.Id))
            {
                // Reached only when no reference was supplied; the id mapped from the external
                // customer.Id is used directly as the reference.
                reference = Quaberia.Core.RunTime.Truth.GetInternalId(customer, customer.Id, profile);
            }

            // Matching runs only when nothing was found yet and at least one match field is
            // configured; a null or empty list skips it.
            if (string.IsNullOrEmpty(reference) && matchFields != null && matchFields.Count > 0)
            {
                try
                {
                    // MatchAccount throws when a configured match field has no value on the
                    // customer or the query fails; the catch turns that into a warning so the
                    // import carries on towards generation instead of failing.
                    reference = MatchAccount(mmsApp, customer, matchFields);
                }
                catch (Exception ex)
                {
                    // The warning is stored on the customer for the caller and is also logged when
                    // a log is supplied.
                    customer.Errors.Add(new WeltaFen.Objects.Error("Import Warning", ex.Message));
                    log?.Warning(ex.Message);
                }
            }

            // When Sage-side auto-generation is requested, nothing is generated here and an empty
            // reference is returned unchanged.
            if (string.IsNullOrEmpty(reference) && !sageAutoGenerateAccountReference)
            {
                bool autoGenerate = false;
                if (referenceGenerationSettings is AccountCreationSettings && referenceGenerationSettings.AutoGenerateAccountReference && (referenceGenerationSettings as AccountCreationSettings).AutoCreateAccounts)
                {
                    autoGenerate = true;
                }
                else if (referenceGenerationSettings.AutoGenerateAccountReference)
                {
                    autoGenerate = true;
                }
                // Generation reads its base text from the configured convention and always starts
                // numbering at 1.
                if (autoGenerate)
                {
                    // With alphabetic length 3 and numeric length 3, the first candidate tried is
                    // the three-letter prefix followed by 001.
                    reference = GenerateCustomerAccountRef(mmsApp, GetAccountReferenceConvention(customer, referenceGenerationSettings.AccountReferenceConvention), referenceGenerationSettings.AlphabeticLength, referenceGenerationSettings.NumericLength, 1, referenceGenerationSettings.Regex, referenceGenerationSettings.Mask, customer.Id);
                }
            }

            return reference;
        }

        /// <summary>
        /// Function generates an account reference using the Name field.
        /// Will take the first letters @ alphabeticCount and iterate through 
        /// numbers @ numericCount. 
        /// If no match can be found then a recursive call is made, where the
        /// numericCount is increased by 1 and, if the accountRef would be too big,
        /// the alphabeticCount is reduced by one.
        /// </summary>
        private static string GenerateCustomerAccountRef(Sage.Accounting.Application mmsApp, string companyName, int alphabeticCount, int numericCount, int initialCounter, Regex regex, string mask, string customerId)
        {
            // Worked example with name Bolt, alphabeticCount 3, numericCount 3, no mask and a
            // regex that removes nothing: the prefix is Bol, maxValue is 999, and Bol001, Bol002
            // and so on are tried until one is not an existing customer reference. The first free
            // one is returned upper-cased, such as BOL001. When all 999 are taken, and six is
            // below Consts.AccountReferenceLength, the recursive call continues at Bol1000 with
            // four digits.
            var result = String.Empty;
            if (String.IsNullOrWhiteSpace(companyName))
            {
                // An empty or whitespace-only base text stops the import of this customer, as
                // there is nothing to build a prefix from.
                throw new Exception(String.Format("Unable to import customer - No account reference was provided and no Company Name or Contact was present to auto generate the A/C from. Id {0}", customerId));
            }

            // Remove the characters matched by the regex
            companyName = regex.Replace(companyName, String.Empty);

            string companyNameAlpha;
            // A name shorter than the alphabetic length gives its unused letters to the numeric
            // part, so the name Al with counts 3 and 3 gets the prefix Al and four digits, trying
            // Al0001 upward.
            if (companyName.Length < alphabeticCount)
            {
                companyNameAlpha = companyName.Substring(0, companyName.Length);
                numericCount += alphabeticCount - companyName.Length;
            }
            else
            {
                companyNameAlpha = companyName.Substring(0, alphabeticCount);
            }

            var maxValue = 0;
            // With numericCount 0, maxValue stays 0 and the loop below, which starts at
            // initialCounter, does not run, so the call goes straight to the recursive step with
            // one digit. Convert.ToInt32 throws OverflowException once numericCount reaches 10,
            // because ten nines exceed int.MaxValue.
            if (numericCount > 0)
                maxValue = Convert.ToInt32(new string('9', numericCount));

            // counter keeps the last number tried, so a recursive call resumes after it instead of
            // retrying lower numbers with wider padding.
            var counter = initialCounter;
            for (var i = initialCounter; i <= maxValue; i++)
            {
                counter = i;
                var accountRef = companyNameAlpha;
                if (numericCount > 0)
                {
                    // i never exceeds maxValue, so its digit count never exceeds numericCount and
                    // the padding count is never negative; with numericCount 3 and i 42 this
                    // appends 042.
                    accountRef = accountRef + new string('0', numericCount - i.ToString().Length) + i.ToString();
                }
                if (!string.IsNullOrEmpty(mask))
                {
                    // The mask is applied to each candidate before the existence check, so the
                    // check and the returned value both use the masked form.
                    accountRef = accountRef.FormatWithMask(mask, '?');
                }
                // A new Customers collection is created for each candidate and indexed by the
                // reference; a null entry is treated as a free reference.
                if (CustomersFactory.Factory.CreateNew()[accountRef] == null)
                {
                    result = accountRef;
                    break;
                }
            }

            if (result.Length == 0)
            {
                // total is the current width. While it is below Consts.AccountReferenceLength, one
                // digit is added; at the limit a letter is traded for a digit so the width stays
                // the same. With a limit of 8, for example, counts 3 and 5 become 2 and 6. Once no
                // letters remain and the width has reached the limit, the result stays empty and
                // an empty string is returned.
                var total = alphabeticCount + numericCount;
                if (alphabeticCount > 0 || total < Consts.AccountReferenceLength)
                {
                    if (total < Consts.AccountReferenceLength)
                    {
                        result = GenerateCustomerAccountRef(mmsApp, companyName, alphabeticCount, numericCount + 1, counter + 1, regex, mask, customerId);
                    }
                    else
                    {
                        result = GenerateCustomerAccountRef(mmsApp, companyName, alphabeticCount - 1, numericCount + 1, counter + 1, regex, mask, customerId);
                    }
                }
            }
            // Only the returned value is upper-cased; the candidates were looked up in their
            // original case.
            return result.ToUpper();
        }
        
        /// <summary>
        ///     Function gets the appropriate 'Name' property to use when generating the [Account Ref] field on a new Customer.
        /// </summary>
        /// <param name="customer">An instance of the Customer object.</param>
        /// <param name="accountReferenceConvention">Value of the enumeration <see cref="GenerateAccountReferenceConventionTypeEnum"/>.</param>
        /// <returns>The appropriate value for the [Name] field.</returns>
        /// <remarks>
        ///     If the value is still an empty string after the convention has been applied,
        ///     the company name of the customer is used instead.
        /// </remarks>
        private static string GetAccountReferenceConvention(WeltaFen.Objects.Customer customer, GenerateAccountReferenceConventionTypeEnum accountReferenceConvention)
        {
            // Chooses the text that GenerateCustomerAccountRef builds its prefix from. The two
            // conventions that start with a company treat a company name equal to the invoice
            // address FullName as no company and use the person's names instead. With Forename F
            // and Surname S, ForenameSurname gives F S and SurnameForename gives S F.
            var result = string.Empty;
            var billingAddressFullname = customer.CustomerInvoiceAddress.FullName;
            switch (accountReferenceConvention)
            {
                case GenerateAccountReferenceConventionTypeEnum.CompanyOtherwiseFullname:
                    result = customer.GetCompanyName();                    
                    break;
                case GenerateAccountReferenceConventionTypeEnum.CompanyOtherwiseForenameSurname:
                    if (!string.IsNullOrEmpty(customer.CompanyName) && customer.CompanyName != billingAddressFullname)
                        result = customer.CompanyName;
                    else
                        result = string.Join(" ", customer.CustomerInvoiceAddress.Forename, customer.CustomerInvoiceAddress.Surname);
                    break;
                case GenerateAccountReferenceConventionTypeEnum.CompanyOtherwiseSurnameFullname:
                    if (!string.IsNullOrEmpty(customer.CompanyName) && customer.CompanyName != billingAddressFullname)
                        result = customer.CompanyName;
                    else
                        result = string.Join(" ", customer.CustomerInvoiceAddress.Surname, customer.CustomerInvoiceAddress.Forename);
                    break;
                case GenerateAccountReferenceConventionTypeEnum.ForenameSurname:
                    result = string.Join(" ", customer.CustomerInvoiceAddress.Forename, customer.CustomerInvoiceAddress.Surname);
                    break;
                case GenerateAccountReferenceConventionTypeEnum.SurnameForename:
                    result = string.Join(" ", customer.CustomerInvoiceAddress.Surname, customer.CustomerInvoiceAddress.Forename);
                    break;
            }
            // string.Join inserts the space even when both names are null, giving a single space.
            // IsNullOrWhiteSpace catches that case, and any convention not listed in the switch,
            // and falls back to GetCompanyName.
            if (string.IsNullOrWhiteSpace(result))
            {   
                result = customer.GetCompanyName();
            }
            return result;
        }

        /// <summary>
        /// Matches an existing account using all fields given on the match fields list.
        /// </summary>
        private static string MatchAccount(Sage.Accounting.Application mmsApp, WeltaFen.Objects.Customer customer, List<MatchFieldsEnum> matchFields)
        {
            // Any match field without a value on the customer makes ValidateMatchFields throw
            // before any query is built, so a partial match is never attempted.
            ValidateMatchFields(matchFields, customer);

            // The joins and the two filters below limit rows to the preferred contact of the
            // default contact role. Contact-based match fields therefore compare against that
            // contact only, not against every contact on the account.
            Sage.Accounting.SalesLedger.Customers customers = CustomersFactory.Factory.CreateNew();
            //Join to the contacts table to get to the contacts table on the sales ledger
            customers.Query.Joins.Add(new Sage.ObjectStore.Join("SLCustomerAccount", "SLCustomerContact", "SLCustomerAccountID", "SLCustomerAccountID")
            {
                Type = JoinType.LeftOuterJoin
            });
            //Join the Contacts to Contact Roles
            customers.Query.Joins.Add(new Sage.ObjectStore.Join("SLCustomerContact", "SLCustomerContactRole", "SLCustomerContactID", "SLCustomerContactID")
            {
                Type = JoinType.CrossJoin
            });
            //Join the Contact Roles to the table that tells you if the role is the default one
            customers.Query.Joins.Add(new Sage.ObjectStore.Join("SLCustomerContactRole", "SYSTraderContactRole", "SYSTraderContactRoleID", "SYSTraderContactRoleID")
            {
                Type = JoinType.CrossJoin
            });
            //Filter on the contact being the preferred one for the role
            customers.Query.Filters.Add(new Sage.ObjectStore.Filter("[SLCustomerContactRole].[IsPreferredContactForRole]", "1"));
            //Filter on the role being the default one
            customers.Query.Filters.Add(new Sage.ObjectStore.Filter("[SYSTraderContactRole].[IsDefaultRole]", "1"));


            // Each configured field adds its own filter, and where needed its own aliased joins,
            // to this one query, so all fields are checked together in a single Find.
            foreach (var field in matchFields)
            {
                AddMatchFilterAndJoin(customers.Query, customer, field);
            }
            
            customers.Query.Find();

            // When several accounts match, the first one the query returns wins. No match yields
            // an empty string, and generation may follow in the caller.
            var match = customers.First;

            if (match != null)
            {
                return match.Reference;
            }
            return string.Empty;
        }

        /// <summary>
        /// Adds a filter to the query for the passed in match field, as well
        /// as a join to the table holding the field to match the customer against (if applicable).
        /// </summary>
        private static void AddMatchFilterAndJoin(Sage.ObjectStore.Query query, WeltaFen.Objects.Customer customer, MatchFieldsEnum matchField)
        {
            // Gets the value in the XML attached to this match field enum
            var matchValue = GetMatchValue(customer, matchField);
           
            // Each contact-value field joins SLCustomerContactValue under its own alias and
            // restricts the joined type by name, so matching on telephone and e-mail together
            // gives each condition its own joined rows. A match field not in the switch adds
            // nothing to the query.
            switch (matchField)
            {
                case MatchFieldsEnum.COMPANY_NAME:
                    // Company name needs exact equality with the stored account name.
                    query.Filters.Add(new Sage.ObjectStore.Filter("[SLCustomerAccount].[CustomerAccountName]", FilterOperator.Equal, matchValue));
                    break;
                case MatchFieldsEnum.TELEPHONE:
                    query.Joins.Add(new Sage.ObjectStore.Join("SLCustomerContactRole", "SLCustomerContactValue", "SLCustomerContactID", "SLCustomerContactID")
                    {
                        Type = JoinType.LeftOuterJoin,
                        RightTableAlias = "TelephoneContactValue"
                    });

                    //Get the Contact type so we know what type of info is in the values
                    var telephoneContactTypeJoin = new Sage.ObjectStore.Join("TelephoneContactValue", "SYSContactType", "SYSContactTypeID", "SYSContactTypeID")
                    {
                        Type = JoinType.CrossJoin,
                        RightTableAlias = "TelephoneContactType"
                    };
                    // The type filter sits on the join, not on the query, so only contact value
                    // rows of this type are joined.
                    telephoneContactTypeJoin.Filters.Add(new Sage.ObjectStore.Filter("[TelephoneContactType].[Name]", "Telephone Number"));
                    query.Joins.Add(telephoneContactTypeJoin);

                    // The incoming value must equal the stored ContactValue as given; no spaces or
                    // prefixes are normalised here.
                    query.Filters.Add(new Sage.ObjectStore.Filter("[TelephoneContactValue].[ContactValue]", matchValue));
                    break;

                // Same pattern as telephone, with its own aliases, so mobile and telephone can be
                // matched in one query.
                case MatchFieldsEnum.MOBILE:
                    query.Joins.Add(new Sage.ObjectStore.Join("SLCustomerContactRole", "SLCustomerContactValue", "SLCustomerContactID", "SLCustomerContactID")
                    {
                        Type = JoinType.LeftOuterJoin,
                        RightTableAlias = "MobileContactValue"
                    });
                    var mobileContactTypeJoin = new Sage.ObjectStore.Join("MobileContactValue", "SYSContactType", "SYSContactTypeID", "SYSContactTypeID")
                    {
                        Type = JoinType.CrossJoin,
                        RightTableAlias = "MobileContactType"
                    };
                    mobileContactTypeJoin.Filters.Add(new Sage.ObjectStore.Filter("[MobileContactType].[Name]", "Mobile Number"));
                    query.Joins.Add(mobileContactTypeJoin);
                    query.Filters.Add(new Sage.ObjectStore.Filter("[MobileContactValue].[ContactValue]", matchValue));
                    break;
                case MatchFieldsEnum.FAX:
                    query.Joins.Add(new Sage.ObjectStore.Join("SLCustomerContactRole", "SLCustomerContactValue", "SLCustomerContactID", "SLCustomerContactID")
                    {
                        Type = JoinType.LeftOuterJoin,
                        RightTableAlias = "FaxContactValue"
                    });
                    var faxContactTypeJoin = new Sage.ObjectStore.Join("FaxContactValue", "SYSContactType", "SYSContactTypeID", "SYSContactTypeID")
                    {
                        Type = JoinType.CrossJoin,
                        RightTableAlias = "FaxContactType"
                    };
                    faxContactTypeJoin.Filters.Add(new Sage.ObjectStore.Filter("[FaxContactType].[Name]", "Fax Number"));
                    query.Joins.Add(faxContactTypeJoin);
                    query.Filters.Add(new Sage.ObjectStore.Filter("[FaxContactValue].[ContactValue]", matchValue));
                    break;

                case MatchFieldsEnum.E_MAIL:
                    query.Joins.Add(new Sage.ObjectStore.Join("SLCustomerContactRole", "SLCustomerContactValue", "SLCustomerContactID", "SLCustomerContactID")
                    {
                        Type = JoinType.LeftOuterJoin,
                        RightTableAlias = "EmailContactValue"
                    });
                    var emailContactTypeJoin = new Sage.ObjectStore.Join("EmailContactValue", "SYSContactType", "SYSContactTypeID", "SYSContactTypeID")
                    {
                        Type = JoinType.CrossJoin,
                        RightTableAlias = "EmailContactType"
                    };
                    emailContactTypeJoin.Filters.Add(new Sage.ObjectStore.Filter("[EmailContactType].[Name]", "E-mail Address"));
                    query.Joins.Add(emailContactTypeJoin);
                    query.Filters.Add(new Sage.ObjectStore.Filter("[EmailContactValue].[ContactValue]", matchValue));
                    break;

                case MatchFieldsEnum.WEBSITE:
                    query.Joins.Add(new Sage.ObjectStore.Join("SLCustomerContactRole", "SLCustomerContactValue", "SLCustomerContactID", "SLCustomerContactID")
                    {
                        Type = JoinType.LeftOuterJoin,
                        RightTableAlias = "WebsiteContactValue"
                    });
                    var websiteContactTypeJoin = new Sage.ObjectStore.Join("WebsiteContactValue", "SYSContactType", "SYSContactTypeID", "SYSContactTypeID")
                    {
                        Type = JoinType.CrossJoin,
                        RightTableAlias = "WebsiteContactType"
                    };
                    websiteContactTypeJoin.Filters.Add(new Sage.ObjectStore.Filter("[WebsiteContactType].[Name]", "Web Address"));
                    query.Joins.Add(websiteContactTypeJoin);
                    query.Filters.Add(new Sage.ObjectStore.Filter("[WebsiteContactValue].[ContactValue]", matchValue));
                    break;

                case MatchFieldsEnum.POSTCODE:
                    //Join to the customer location table
                    query.Joins.Add(new Sage.ObjectStore.Join("SLCustomerAccount", "SLCustomerLocation", "SLCustomerAccountID", "SLCustomerAccountID")
                    {
                        Type = JoinType.LeftOuterJoin,
                    });
                    //Get the address on the main location
                    var locationTypeJoin = new Sage.ObjectStore.Join("SLCustomerLocation", "SYSTraderLocationType", "SYSTraderLocationTypeID", "SYSTraderLocationTypeID")
                    {
                        Type = JoinType.CrossJoin,
                    };
                    // Postcode is matched only against the account's location of type Main, not
                    // against delivery or other locations.
                    locationTypeJoin.Filters.Add(new Sage.ObjectStore.Filter("[SYSTraderLocationType].[Name]", "Main"));
                    query.Joins.Add(locationTypeJoin);
                    query.Filters.Add(new Sage.ObjectStore.Filter("[SLCustomerLocation].[PostCode]", matchValue));
                    break;
            }
        }
        
        /// <summary>
        ///     Ensure the match fields are correctly formatted and contain all the necessary data to attempt matching.
        /// </summary>
        /// <param name="matchFields">  The specified match fields.   </param>
        /// <param name="customer">     The customer being validated.  </param>
        private static void ValidateMatchFields(List<MatchFieldsEnum> matchFields, WeltaFen.Objects.Customer customer)
        {
            // We're going to track any missing fields in this list, and if we leave the loop and the list
            // still has entries then we know there are missing fields.
            var missingFields = new List<string>();

            // Go through the match fields and check they're present on the customer.
            foreach (MatchFieldsEnum field in matchFields)
            {
                // If any field is null or empty we need to exit with an exception.
                if (string.IsNullOrEmpty(GetMatchValue(customer, field)))
                {
                    // The enum name, not a friendly label, goes into the message.
                    missingFields.Add(field.ToString());
                }               
            }

            // If there are any missing fields once the loop has finished, we need to throw an exception.
            if (missingFields.Count > 0)
            {
                // All missing fields are reported in one message, joined with commas, such as
                // COMPANY_NAME, POSTCODE, with singular or plural wording chosen by the count.
                var field = string.Join(", ", missingFields);
                var message = string.Empty;
                if (missingFields.Count == 1)
                {
                    message = String.Format("Matching skipped for customer with Id {0} as the match field {1} was not provided in the XML for this customer record.", customer.Id, field);
                }
                else
                {                    
                    message = string.Format("Matching skipped for customer with Id {0} as the match fields {1} were not provided in the XML for this customer record.", customer.Id, field);
                }
                missingFields.Clear();
                missingFields = null;
                throw new Exception(message);
            }
        }

        /// <summary>
        ///     Gets the match value from customer object based on the match field enum.
        /// </summary>
        /// <param name="customer">     The customer, attached to the import.   </param>
        /// <param name="matchField">   The current match field.                </param>
        /// <returns>
        ///     Value from the customer, based on the match field enum, else an empty string if value isn't found.
        /// </returns>
        private static string GetMatchValue(WeltaFen.Objects.Customer customer, MatchFieldsEnum matchField)
        {
            // Every field except company name is read from the invoice address. Null becomes
            // empty, so ValidateMatchFields treats missing and empty alike; an enum value not
            // handled here also reads as empty and so counts as missing.
            var result = string.Empty;

            switch (matchField)
            {
                case MatchFieldsEnum.COMPANY_NAME:
                    result = customer.GetCompanyName() ?? string.Empty;
                    break;
                case MatchFieldsEnum.TELEPHONE:
                    result = customer.CustomerInvoiceAddress.Telephone ?? string.Empty;
                    break;
                case MatchFieldsEnum.MOBILE:
                    result = customer.CustomerInvoiceAddress.Mobile ?? string.Empty;
                    break;
                case MatchFieldsEnum.FAX:
                    result = customer.CustomerInvoiceAddress.Fax ?? string.Empty;
                    break;
                case MatchFieldsEnum.E_MAIL:
                    result = customer.CustomerInvoiceAddress.Email ?? string.Empty;
                    break;
                case MatchFieldsEnum.WEBSITE:
                    result = customer.CustomerInvoiceAddress.Website ?? string.Empty;
                    break;
                case MatchFieldsEnum.POSTCODE:
                    result = customer.CustomerInvoiceAddress.Postcode ?? string.Empty;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Returns false and the default address value for a default DbKey without querying.
        /// Otherwise it looks for the customer's delivery address flagged as default and returns
        /// the first one found.
        /// </summary>
        public static bool HasDefaultDeliveryAddress(DbKey customerDbKey, Sage.Accounting.Application mmsApp, out CustDeliveryAddress address)
        {
            var result = false;
            address = default(CustDeliveryAddress);
            if (customerDbKey != default(DbKey))
            {
                CustDeliveryAddresses deliveryAddresses = new CustDeliveryAddresses();
                var query = new Query();
                query.Filters.Add(new Filter("CustomerDbKey", customerDbKey));
                query.Filters.Add(new Filter("ThisIsDefaultAddress", true));
                deliveryAddresses.Find(query);
                if (deliveryAddresses.First != null)
                {
                    address = deliveryAddresses.First;
                    result = true;
                }
            }       
            return result;
        }

        /// <summary>
        /// Sets the price band for a customer (if not already set)
        /// </summary>
        public static void SetCustomerPriceBand(long customerId, string accountReference, string priceBand)
        {
            // Adds the customer to the named price band only once: a missing band, or an existing
            // mapping between the band and the customer, ends the call with no change. customerId
            // is used as the account key in the mapping check, while the price book customer is
            // found by accountReference, so both must refer to the same account.
            PriceBands pbs = new PriceBands();
            Query query = new Query();
            query.Filters.Add(new Filter("Name", priceBand));
            pbs.Find(query);
            if (pbs.First != null)
            {
                CustomerPriceBandMappings pbCustomers = new CustomerPriceBandMappings();
                Query subQuery = new Query();
                subQuery.Filters.Add(new Filter("PriceBandDbKey", pbs.First.PrimaryKey));
                subQuery.Filters.Add(new Filter("SLCustomerAccountDbKey", customerId));
                pbCustomers.Find(subQuery);
                if (pbCustomers.First != null)
                {
                    return;
                }
                // The band takes a price book customer object, so the account is fetched again by
                // reference; if none is found, nothing is added.
                PriceBookCustomers pb = new PriceBookCustomers();
                Query ref_query = new Query();
                ref_query.Filters.Add(new Filter("Reference", accountReference));
                pb.Find(ref_query);
                if (pb.First != null)
                {
                    // Registering CustomerAlreadyBelongsToPriceGroupException as an allowable
                    // warning for this customer lets AddCustomer proceed past that warning.
                    Sage.Accounting.Application.AllowableWarnings.Add(pb.First, typeof(Sage.Accounting.Exceptions.CustomerAlreadyBelongsToPriceGroupException));
                    pbs.First.AddCustomer(pb.First);

                    // The band update is committed inside its own transaction; if Update throws,
                    // the using block disposes the transaction without reaching Commit.
                    using (PersistentObjectTransaction persist = new PersistentObjectTransaction())
                    {
                        pbs.First.Update();
                        persist.Commit();
                    }
                }
            }
        }

        /// <summary>
        /// Looks the reference up in the sales module's customer collection.
        /// </summary>
        public static Sage.Accounting.SalesLedger.Customer GetCustomerByAccountRef(string accountReference)
        {
            return GetCustomerByAccountRef(accountReference, SalesModuleFactory.Factory.Fetch().Customers);
        }

        /// <summary>
        /// The collection indexer is keyed by account reference; a null or empty reference returns
        /// null without touching the collection.
        /// </summary>
        public static Sage.Accounting.SalesLedger.Customer GetCustomerByAccountRef(string accountReference, Customers customers)
        {
            if (!string.IsNullOrEmpty(accountReference))
            {
                return (Sage.Accounting.SalesLedger.Customer)customers[accountReference];
            }
            return null;
        }

        /// <summary>
        /// For each incoming contact, the method settles the pairing between the external Id and
        /// UniqueId, then finds or creates the Sage contact. UpdateContact copies the fields and
        /// roles, and the pairing is recorded last. A UniqueId given on the contact takes
        /// precedence over its Id.
        /// </summary>
        public static void SetContactsOnCustomer(string profile, WeltaFen.Objects.ContactCollection contacts, ref Sage.Accounting.SalesLedger.Customer customer, ILog log)
        {
            foreach (WeltaFen.Objects.Contact contact in contacts)
            {
                if (string.IsNullOrEmpty(contact.UniqueId))
                {
                    // With no UniqueId, the internal id recorded for this external Id and profile
                    // is looked up. If that yields nothing, GetContact falls back to matching by
                    // name.
                    contact.UniqueId = Quaberia.Core.RunTime.Truth.GetInternalId(contact, contact.Id, profile);
                }
                else
                {
                    // When a UniqueId was supplied, contact.Id is overwritten with the external id
                    // mapped to it.
                    contact.Id = Quaberia.Core.RunTime.Truth.GetExternalId(contact, contact.UniqueId, profile);
                }
                CustomerContact sageContact = null;
                bool isNew = false;
                sageContact = GetContact(contact, customer);
                if (sageContact == null)
                {
                    // A new contact is saved at once so it has a database key. UpdateContact
                    // copies that key into UniqueId and saves the contact again with the field
                    // values.
                    sageContact = customer.Contacts.AddNew(customer);
                    using (PersistentObjectTransaction persist = new PersistentObjectTransaction())
                    {
                        sageContact.Update();
                        persist.Commit();
                        isNew = true;
                    }
                }
                UpdateContact(customer, contact, sageContact, log);

                // The pairing is recorded only when an external Id exists, and isNew decides which
                // of the two upsert calls is used.
                if (!string.IsNullOrEmpty(contact.Id))
                {
                    if (isNew)
                    {
                        Quaberia.Core.RunTime.Truth.UpsertWithExternalId(contact, contact.Id, contact.UniqueId, profile);
                    }
                    else
                    {
                        Quaberia.Core.RunTime.Truth.UpsertWithInternalId(contact, contact.UniqueId, contact.Id, profile);
                    }
                }
            }
        }

        /// <summary>
        /// A UniqueId must point at an existing contact on this customer; otherwise an exception
        /// with guidance is thrown instead of a duplicate being created. Without a UniqueId, the
        /// first contact whose provided names all match is reused, and null sends the caller on to
        /// create one.
        /// </summary>
        private static CustomerContact GetContact(WeltaFen.Objects.Contact contact, Sage.Accounting.SalesLedger.Customer customer)
        {
            CustomerContact sageContact = null;

            if (!string.IsNullOrEmpty(contact.UniqueId))
            {
                sageContact = GetContact(customer, contact.UniqueId);
                if (sageContact == null)
                {
                    var builder = new System.Text.StringBuilder();
                    // The hint about a previous import is appended only when an external Id was
                    // supplied.
                    builder.AppendFormat("Failed to find a matching Contact in Sage 200 with internal database id '{0}'. Check that you are connecting to the correct Sage 200 data, that the record you are updating hasn't been removed from Sage 200.", contact.UniqueId);
                    if (!string.IsNullOrEmpty(contact.Id))
                    {
                        builder.AppendFormat(" The Id '{0}' was provided on the Contact record, so the internal database id may have been matched from a previous Quaberia import. If this record has now been removed from Sage 200 then you will need to remove the entry from the Data tab in Quaberia.", contact.Id);
                    }
                    var message = builder.ToString();
                    builder = null;
                    throw new QuaberiaException(message);
                }
            }
            else
            {
                foreach (CustomerContact c in customer.Contacts)
                {
                    // A name left null on the incoming contact matches any Sage value. A contact
                    // with only Surname S therefore matches the first Sage contact with last name
                    // S, and one with no names at all matches the customer's first contact.
                    if (ProvidedNamesMatch(contact.Forename, c.FirstName) && ProvidedNamesMatch(contact.Middlename, c.MiddleName) && ProvidedNamesMatch(contact.Surname, c.LastName))
                    {
                        sageContact = c;
                        break;
                    }
                }
            }

            return sageContact;
        }
        /// <summary>
        /// Null means not provided and always matches. Anything else, including an empty string,
        /// must equal the Sage name exactly, compared ordinally and case-sensitively.
        /// </summary>
        private static bool ProvidedNamesMatch(string quaberiaName, string sage200Name)
        {
            return (quaberiaName == null || quaberiaName.Equals(sage200Name));
        }
        private static void UpdateContact(Sage.Accounting.SalesLedger.Customer customer, WeltaFen.Objects.Contact contact, Sage.Accounting.SalesLedger.CustomerContact sageContact, ILog log)
        {
            // UniqueId is taken from the Sage key here, so a newly created contact has its
            // internal id before the caller records the pairing.
            contact.UniqueId = sageContact.SLCustomerContactDbKey.ToString();
            // With no Title, the current salutation code is passed back through GetSalutation,
            // which looks it up again and may create it.
            sageContact.Salutation = GetSalutation(contact.Title ?? sageContact.Salutation.Code);
            sageContact.FirstName = ValueHelper.InsertValue(contact.Forename, sageContact.FirstName);
            sageContact.MiddleName = ValueHelper.InsertValue(contact.Middlename, sageContact.MiddleName);
            sageContact.LastName = ValueHelper.InsertValue(contact.Surname, sageContact.LastName);

            // The contact's preferred values are changed. A contact that has none for a type gets
            // a new value.
            if (!UpdateContactValue(contact.TelephoneCountryCode, contact.TelephoneAreaCode, contact.Telephone, sageContact.Telephones) && !string.IsNullOrEmpty(contact.Telephone))
            {
                // For telephone, mobile and fax, the value is inserted first. The follow-up call
                // then writes the country code, area code and subscriber number onto whichever
                // values are now preferred, because InsertContactValue itself sets only Value.
                sageContact.InsertContactValue(ContactNumberTypeEnum.Telephone, contact.Telephone);
                UpdateContactValue(contact.TelephoneCountryCode, contact.TelephoneAreaCode, contact.Telephone, sageContact.Telephones);
            }
            if (!UpdateContactValue(contact.MobileCountryCode, contact.MobileAreaCode, contact.Mobile, sageContact.Mobiles) && !string.IsNullOrEmpty(contact.Mobile))
            {
                sageContact.InsertContactValue(ContactNumberTypeEnum.MOBILE, contact.Mobile);
                UpdateContactValue(contact.MobileCountryCode, contact.MobileAreaCode, contact.Mobile, sageContact.Mobiles);
            }
            if (!UpdateContactValue(contact.FaxCountryCode, contact.FaxAreaCode, contact.Fax, sageContact.Faxes) && !string.IsNullOrEmpty(contact.Fax))
            {
                sageContact.InsertContactValue(ContactNumberTypeEnum.FAX, contact.Fax);
                UpdateContactValue(contact.FaxCountryCode, contact.FaxAreaCode, contact.Fax, sageContact.Faxes);
            }
            // Website and e-mail have no country or area code, so the single-value overload is
            // used and no follow-up call is made.
            if (!UpdateContactValue(contact.Website, sageContact.Websites) && !string.IsNullOrEmpty(contact.Website))
            {
                sageContact.InsertContactValue(ContactNumberTypeEnum.WEBSITE, contact.Website);
            }
            if (!UpdateContactValue(contact.Email, sageContact.Emails) && !string.IsNullOrEmpty(contact.Email))
            {
                sageContact.InsertContactValue(ContactNumberTypeEnum.EMAIL, contact.Email);
            }

            // The contact is saved before roles are handled; role changes below call Update again
            // on the contact or the customer as needed.
            sageContact.Update();

            if (contact.Roles != null && contact.Roles.Count > 0)
            {
                foreach (WeltaFen.Objects.Role role in contact.Roles)
                {
                    // Errors are cleared for each role so that warnings reflect only this run; a
                    // blank role name is skipped without a warning.
                    role.Errors.Clear();
                    // NAME FIELD IS THE NAME OF THE CONTACT ROLES IN SAGE
                    if (!string.IsNullOrWhiteSpace(role.Name))
                    {
                        var contactRoleType = GetCustomerContactRoleType(role.Name);
                        // An unknown role name is only a warning; the remaining roles and the
                        // custom fields are still processed.
                        if (contactRoleType == null)
                        {
                            role.Errors.Add(new WeltaFen.Objects.Error("Import Warning", "Failed to find a matching role with the specified name."));
                        }
                        else
                        {
                            try
                            {
                                var requiredContactUpdate = false;
                                CustomerContact updateContact = null;

                                // Both flags are set before any role change, so that changes to
                                // default or only trader contact status do not raise those
                                // exceptions during the update.
                                sageContact.SuppressIsDefaultTraderContactException = true;
                                sageContact.SuppressIsOnlyTraderContactException = true;
                                // updateContact, when set, is the contact that the customer-level
                                // call at the end makes preferred for this role.
                                var existingContactRole = sageContact.GetRole(contactRoleType);
                                if (existingContactRole == null)
                                {
                                    requiredContactUpdate = true;
                                    // A new role is added with the requested preferred flag, null
                                    // counting as false. When preference is requested,
                                    // updateContact is set here as well, so the customer-level
                                    // call runs even if the later not-yet-preferred check does not
                                    // fire.
                                    existingContactRole = sageContact.ContactRoles.AddNew(sageContact, contactRoleType, role.IsPreferred ?? false);
                                    if (role.IsPreferred ?? false)
                                        updateContact = sageContact;
                                }
                                else
                                {
                                    // A null IsPreferred leaves an existing role's preference
                                    // alone. Only the case of false while currently preferred
                                    // needs work here; a request for true is handled after this
                                    // block.
                                    if (role.IsPreferred.HasValue)
                                    {
                                        if (!role.IsPreferred.Value && existingContactRole.IsPreferredContact)
                                        {
                                            // A mandatory or document role must keep a preferred
                                            // contact, so the preference is handed to the first
                                            // other contact of the customer holding the same role.
                                            // If no such contact exists, a warning is added and
                                            // continue skips the rest of this role.
                                            if (contactRoleType.IsMandatory || contactRoleType.UseWithDocuments)
                                            {
                                                // begin to enumerate other contacts for contact when trying to deselect future preferred contact on a role which is used on documents or mandatory
                                                bool existingRoleFound = false;
                                                foreach (CustomerContact otherContact in sageContact.Customer.Contacts)
                                                {
                                                    // Compared by database key so that the contact being
                                                    // changed is never picked as its own replacement.
                                                    if (otherContact.SLCustomerContactDbKey != sageContact.SLCustomerContactDbKey)
                                                    {
                                                        if (otherContact.GetRole(contactRoleType) != null)
                                                        {
                                                            updateContact = otherContact;
                                                            existingRoleFound = true;
                                                            // break enumeration on contacts - contact is available for use to set future preferred
                                                            break;
                                                        }
                                                    }
                                                }
                                                if (!existingRoleFound)
                                                {
                                                    role.Errors.Add(new WeltaFen.Objects.Error("Import Warning", string.Format("Failed to deselect the contact as the preferred contact for this role as the role is marked as mandatory or for use on documents in Sage and there are no other contacts with this role assigned against them to set as the preferred.")));
                                                    continue;
                                                }
                                            }
                                            else
                                                existingContactRole.Fields["IsPreferredContact"].Value = false;
                                        }
                                    }
                                }
                                // The contact is saved again only when a role was added to it.
                                if (requiredContactUpdate)
                                    sageContact.Update();
                                // Asking for preferred on a role the contact holds but is not
                                // preferred for makes this contact the one to set.
                                if ((role.IsPreferred ?? false) == true && existingContactRole.IsPreferredContact == false)
                                {
                                    updateContact = sageContact;
                                }
                                if (updateContact != null)
                                {
                                    // The preference is applied through the customer, which is
                                    // marked dirty before Update.
                                    customer.SetPreferredContact(updateContact, contactRoleType);
                                    customer.IsDirty = true;
                                    customer.Update();
                                }
                            }
                            catch (Exception ex)
                            {
                                // A failure in a single role becomes a warning on that role, and
                                // the loop moves on to the next role.
                                role.Errors.Add(new WeltaFen.Objects.Error("Import Warning", string.Format("Failed to update the contacts role: {0}.", ex.Message)));
                            }
                        }
                    }
                }
            }

            // Custom fields are written after all role handling, so they are applied even when
            // some roles produced warnings.
            GeneralHelper.SetFields(sageContact, contact.CustomFields, log);
        }

        private static SYSTraderContactRole GetCustomerContactRoleType(string name)
        {     
            // Searches the roles usable for sales contacts for one whose Role equals name, and
            // returns null when none does.
            var contactRoles = SYSTraderContactRolesFactory.Factory.FetchRolesUsedForSalesContacts(false);
            contactRoles.Query.Filters.Add(new Filter("Role", name));
            contactRoles.Query.Find();
            return contactRoles.First;
        }

        /// <summary>
        /// Every value flagged preferred is updated, not only the first. The return value says
        /// whether any was found, which decides whether the caller inserts a new value.
        /// </summary>
        public static bool UpdateContactValue(string countryCode, string areaCode, string number, CustomerContactValues contactValues)
        {
            bool preferedFound = false;
            for (int i = 0; i < contactValues.Count; i++)
            {
                var value = contactValues[i];
                if (value.IsPreferredValue)
                {
                    UpdateContactValue(countryCode, areaCode, number, ref value);
                    preferedFound = true;
                }
            }
            return preferedFound;
        }

        /// <summary>
        /// Each part is passed through ValueHelper.InsertValue with the currently stored part as
        /// its second argument.
        /// </summary>
        private static void UpdateContactValue(string countryCode, string areaCode, string number, ref CustomerContactValue contactValue)
        {
            contactValue.ValueCountryCode = ValueHelper.InsertValue(countryCode, contactValue.ValueCountryCode);
            contactValue.ValueAreaCode = ValueHelper.InsertValue(areaCode, contactValue.ValueAreaCode);
            contactValue.ValueSubscriberNumber = ValueHelper.InsertValue(number, contactValue.ValueSubscriberNumber);
        }

        /// <summary>
        /// Fax, mobile, e-mail and website map to their own collections; telephone and any other
        /// type fall back to Telephones. The new value is created with true as the third AddNew
        /// argument, saved in its own committed transaction, and only after that is Value set from
        /// the argument.
        /// </summary>
        public static void InsertContactValue(this CustomerContact sageContact, ContactNumberTypeEnum contactNumberType, string value)
        {
            CustomerContactValues sageValues = null;
            switch (contactNumberType)
            {
                case ContactNumberTypeEnum.FAX:
                    sageValues = sageContact.Faxes;
                    break;
                case ContactNumberTypeEnum.MOBILE:
                    sageValues = sageContact.Mobiles;
                    break;
                case ContactNumberTypeEnum.EMAIL:
                    sageValues = sageContact.Emails;
                    break;
                case ContactNumberTypeEnum.WEBSITE:
                    sageValues = sageContact.Websites;
                    break;
                default:
                    sageValues = sageContact.Telephones;
                    break;
            }
            var sageValue = sageValues.AddNew(sageContact, contactNumberType, true);
            using (PersistentObjectTransaction persist = new PersistentObjectTransaction())
            {
                sageValue.Update();
                persist.Commit();
            }
            UpdateContactValue(value, ref sageValue);
        }

        /// <summary>
        /// Follows the same rule as the phone overload: every preferred value gets the new text,
        /// and the result reports whether any existed.
        /// </summary>
        public static bool UpdateContactValue(string value, CustomerContactValues contactValues)
        {
            bool preferedFound = false;
            for (int i = 0; i < contactValues.Count; i++)
            {
                var contactValue = contactValues[i];
                if (contactValue.IsPreferredValue)
                {
                    UpdateContactValue(value, ref contactValue);
                    preferedFound = true;
                }
            }
            return preferedFound;
        }

        /// <summary>
        /// Value is passed through ValueHelper.InsertValue together with the stored Value.
        /// </summary>
        private static void UpdateContactValue(string value, ref CustomerContactValue contactValue)
        {
            contactValue.Value = ValueHelper.InsertValue(value, contactValue.Value);
        }

        /// <summary>
        /// For each incoming address, the method resolves UniqueId from Id and finds the Sage
        /// address by key or description, or creates one. It then copies the fields, saves the
        /// address, writes custom fields and records the pairing. Any failure is recorded on the
        /// address and rethrown wrapped, which ends the loop: earlier addresses stay saved and
        /// later ones are not processed.
        /// </summary>
        public static void SetDeliveryAddressesOnCustomer(string profile, WeltaFen.Objects.ContactCollection deliveryAddresses, ref Sage.Accounting.SalesLedger.Customer customer, Quaberia.Core.Interfaces.ILog log)
        {
            foreach (WeltaFen.Objects.Contact address in deliveryAddresses)
            {
                try
                {
                    if (string.IsNullOrEmpty(address.UniqueId) && !string.IsNullOrEmpty(address.Id))
                    {
                        address.UniqueId = Quaberia.Core.RunTime.Truth.GetInternalId(address, address.Id, profile);
                    }
                    bool isNew = false;
                    var sageDeliveryAddress = GetCustomerDeliveryAddress(customer, address, out isNew);
                    // A new address needs a Description. It has not been saved at this point, so
                    // nothing is written for it.
                    if (isNew && string.IsNullOrEmpty(address.Description))
                    {
                        throw new Exception("A description is required to create a new delivery address");
                    }
                    // A supplied description overwrites the Sage one. Otherwise the Sage
                    // description is copied back to the incoming object, where the catch block can
                    // use it to name the address.
                    if (!string.IsNullOrEmpty(address.Description))
                        sageDeliveryAddress.Description = address.Description;
                    else
                        address.Description = sageDeliveryAddress.Description;
                    // PostalName takes Company, else FullName when FullNameProvided is true;
                    // otherwise null is passed to SetFieldIfValueNotNull.
                    GeneralHelper.SetFieldIfValueNotNull(sageDeliveryAddress.Fields, "PostalName", address.Company != null ? address.Company : address.FullNameProvided() ? address.FullName : null);
                    GeneralHelper.SetStringValueIfNotNull(value => sageDeliveryAddress.Contact = value, address.ContactName);
                    GeneralHelper.SetStringValueIfNotNull(value => sageDeliveryAddress.AddressLine1 = value, address.Address1);
                    GeneralHelper.SetStringValueIfNotNull(value => sageDeliveryAddress.AddressLine2 = value, address.Address2);
                    GeneralHelper.SetStringValueIfNotNull(value => sageDeliveryAddress.AddressLine3 = value, address.Address3);
                    GeneralHelper.SetStringValueIfNotNull(value => sageDeliveryAddress.AddressLine4 = value, address.Address4);
                    if (address.Country != null)
                    {
                        // An unrecognised country aborts this address with an exception that names
                        // the country.
                        var countryCode = GeneralHelper.GetCountryCode(address.Country);
                        if (countryCode != null)
                        {
                            sageDeliveryAddress.CountryCode = countryCode;
                        }
                        else
                        {
                            throw new QuaberiaException($"The Country '{address.Country}' provided on the delivery address is not valid.");
                        }
                    }
                    GeneralHelper.SetStringValueIfNotNull(value => sageDeliveryAddress.City = value, address.Town);
                    GeneralHelper.SetStringValueIfNotNull(value => sageDeliveryAddress.County = value, address.County);
                    // AddressCountryCode and the Country text are refreshed from CountryCode even
                    // when no country was supplied, so they follow whatever code the address
                    // already holds.
                    sageDeliveryAddress.AddressCountryCode = sageDeliveryAddress.CountryCode;
                    GeneralHelper.SetStringValueIfNotNull(value => sageDeliveryAddress.Country = value, sageDeliveryAddress.CountryCode.Name);
                    GeneralHelper.SetStringValueIfNotNull(value => sageDeliveryAddress.PostCode = value, address.Postcode);
                    GeneralHelper.SetStringValueIfNotNull(value => sageDeliveryAddress.TelephoneNo = value, address.Telephone);
                    GeneralHelper.SetStringValueIfNotNull(value => sageDeliveryAddress.FaxNo = value, address.Fax);
                    GeneralHelper.SetStringValueIfNotNull(value => sageDeliveryAddress.EmailAddress = value, address.Email);
                    GeneralHelper.SetStringValueIfNotNull(value => sageDeliveryAddress.TaxNo = value, address.VatNumber);
                    // A given tax code is looked up by Code and ignored when not found, which
                    // leaves the address's tax code as it was. With no tax code given, the
                    // customer's default is assigned and replaces any existing one.
                    if (address.TaxCode.HasValue)
                    {
                        var taxCodes = TaxCodesFactory.Factory.CreateNew();
                        var query = new Query();
                        query.Filters.Add(new Filter("Code", address.TaxCode));
                        taxCodes.Find(query);
                        if (taxCodes.First != null)
                        {
                            sageDeliveryAddress.TaxCode = taxCodes.First;
                        }
                    }
                    else
                    {
                        sageDeliveryAddress.TaxCode = customer.DefaultTaxCode;
                    }
                    // Custom fields are written after Update, and UniqueId is then read from the
                    // saved address key.
                    sageDeliveryAddress.Update();
                    GeneralHelper.SetFields(sageDeliveryAddress, address.CustomFields, log);
                    address.UniqueId = sageDeliveryAddress.CustDeliveryAddress.ToString();
                    // The pairing is recorded only when an external Id exists, and isNew picks
                    // which upsert call is used.
                    if (!string.IsNullOrEmpty(address.Id))
                    {
                        if (isNew)
                        {
                            Quaberia.Core.RunTime.Truth.UpsertWithExternalId(address, address.Id, address.UniqueId, profile);
                        }
                        else
                        {
                            Quaberia.Core.RunTime.Truth.UpsertWithInternalId(address, address.UniqueId, address.Id, profile);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // The message names the address by the first available of Description, Id,
                    // UniqueId and Address1, for example Description 'Warehouse'.
                    var field = "";
                    if (!string.IsNullOrEmpty(address.Description))
                    {
                        field = $"Description '{address.Description}'";
                    }
                    else if (!string.IsNullOrEmpty(address.Id))
                    {
                        field = $"Id '{address.Id}'";
                    }
                    else if (!string.IsNullOrEmpty(address.UniqueId))
                    {
                        field = $"UniqueId '{address.UniqueId}'";
                    }
                    else
                    {
                        field = $"Address1 '{address.Address1}'";
                    }
                    // The original exception's type name and message stay on the address for the
                    // caller, and the wrapped exception keeps the original as its inner exception.
                    address.Errors.Add(new WeltaFen.Objects.Error(ex.GetType().Name, ex.Message));
                    throw new Exception($"Failed to import delivery address with {field}: {ex.Message}", ex);
                }
            }
        }
        /// <summary>
        /// Tries the key in UniqueId first and then the exact Description. Only when both miss is a
        /// new, unsaved address created for this customer, with isNew set. An empty but non-null
        /// Description is still used as a filter.
        /// </summary>
        private static CustDeliveryAddress GetCustomerDeliveryAddress(Sage.Accounting.SalesLedger.Customer customer, WeltaFen.Objects.Contact address, out bool isNew)
        {
            CustDeliveryAddress sageDeliveryAddress = null;
            isNew = false;
            if (!string.IsNullOrEmpty(address.UniqueId))
            {
                sageDeliveryAddress = GetCustomerDeliveryAddress(customer, "CustDeliveryAddress", address.UniqueId);
            }
            if (sageDeliveryAddress == null && address.Description != null)
            {
                sageDeliveryAddress = GetCustomerDeliveryAddress(customer, "Description", address.Description);
            }
            if (sageDeliveryAddress == null)
            {
                isNew = true;
                sageDeliveryAddress = new CustDeliveryAddress();
                sageDeliveryAddress.Customer = customer;
            }
            return sageDeliveryAddress;
        }
        /// <summary>
        /// A UniqueId that is not a number returns null, which GetContact turns into an exception.
        /// A numeric one must equal the key's string form exactly, so 42 matches key 42 but 042
        /// does not, even though both parse.
        /// </summary>
        private static CustomerContact GetContact(Sage.Accounting.SalesLedger.Customer customer, string uniqueId)
        {
            CustomerContact sageContact = null;

            long key;
            if (long.TryParse(uniqueId, out key))
            {
                foreach (CustomerContact c in customer.Contacts)
                {
                    if (c.SLCustomerContactDbKey.ToString().Equals(uniqueId))
                    {
                        sageContact = c;
                        break;
                    }
                }
            }
            return sageContact;
        }
        /// <summary>
        /// Restricted to this customer's addresses; returns the first address whose given field
        /// equals value, or null.
        /// </summary>
        private static CustDeliveryAddress GetCustomerDeliveryAddress(Sage.Accounting.SalesLedger.Customer customer, string field, string value)
        {
            CustDeliveryAddress sageDeliveryAddress = null;
            var addresses = new CustDeliveryAddresses();
            var query = new Query();
            query.Filters.Add(new Filter("CustomerDbKey", customer.SLCustomerAccount));
            query.Filters.Add(new Filter(field, value));
            addresses.Find(query);
            if (addresses.First != null)
            {
                sageDeliveryAddress = addresses.First;
            }
            return sageDeliveryAddress;
        }

        /// <summary>
        /// Tries the title as a code, then with a dot appended, so Dr finds Dr. when only that
        /// exists; otherwise a new salutation is created with the title as its code. An empty title
        /// returns the salutation fetched with key 0 instead.
        /// </summary>
        public static Salutation GetSalutation(string title)
        {
            if (!string.IsNullOrEmpty(title))
            {
                var sal = SalutationFactory.Factory.FetchWithSalutationCode(title);
                if (sal == null)
                {
                    sal = SalutationFactory.Factory.FetchWithSalutationCode(title + ".");
                }
                if (sal == null)
                {
                    sal = AddSalutation(title);
                }
                return sal;
            }
            return SalutationFactory.Factory.Fetch((DbKey)0L);
        }
        /// <summary>
        /// The new salutation is saved immediately, with Code and Description both set to title,
        /// and it is not marked as default.
        /// </summary>
        public static Salutation AddSalutation(string title)
        {
            if (!string.IsNullOrEmpty(title))
            {
                var sal = SalutationFactory.Factory.CreateNew();
                sal.Code = title;
                sal.Description = title;
                sal.IsDefault = false;
                sal.Update();
                return sal;
            }
            return SalutationFactory.Factory.Fetch((DbKey)0L);
        }
        
        /// <summary>
        /// Returns the first document record for this customer key and document type key, or null
        /// when there is none.
        /// </summary>
        public static Sage.Accounting.PersistentSLCustomerDocument GetCustomerDocument(Sage.Common.Data.DbKey customerKey, Sage.Common.Data.DbKey documentTypeKey)
        {
            Sage.Accounting.PersistentSLCustomerDocuments slCustomerDocuments = new Sage.Accounting.PersistentSLCustomerDocuments();
            Sage.ObjectStore.Query query = new Sage.ObjectStore.Query();
            query.Filters.Add(new Sage.ObjectStore.Filter("SLCustomerAccountDbKey", customerKey));
            query.Filters.Add(new Sage.ObjectStore.Filter("SYSDocumentTypeDbKey", documentTypeKey));
            slCustomerDocuments.Find(query);
            return slCustomerDocuments.First;
        }

        /// <summary>
        /// A missing layout or document type only logs a warning. A customer with no document
        /// record for that type is left unchanged and no warning is logged.
        /// </summary>
        public static void SetCustomerDocumentLayout(Sage.Common.Data.DbKey customerKey, string layoutName, string documentType, ILog log)
        {
            var documentLayout = GeneralHelper.GetDocumentLayout(layoutName);
            if (documentLayout != null)
            {
                var slDocumentType = GeneralHelper.GetDocumentType(documentType);
                if (slDocumentType != null)
                {
                    var customerDocument = GetCustomerDocument(customerKey, slDocumentType.SYSDocumentType);
                    if (customerDocument != null)
                    {
                        customerDocument.SYSDocumentLayoutVersion = documentLayout;
                        customerDocument.Update(Sage.ObjectStore.UpdateFlags.AllowWriteToIdField);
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
