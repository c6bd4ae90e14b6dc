/*
 * Writes customer and vendor records onto SDK ledger objects and saves them, and finds an existing
 * trader's name by matching contact fields. The public lookup methods turn each chosen match field
 * into a (field, value) pair taken from the record. LookupTraderName then builds one SELECT on the
 * customer or vendor table, joining those pairs with AND, runs it through SDKDatabaseUtility and
 * reads the sName column. Exactly one row yields a name. No row, or a missing value, yields null
 * with a warning, and several rows throw.
 */
using SimplySDK;
using SimplySDK.PayableModule;
using SimplySDK.ReceivableModule;
using SimplySDK.Support;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using Quaberia.Core.Interfaces;
using Quaberia.ERP.Sage50CAV2024_1.Model;
using Quaberia.ERP.Sage50CAV2024_1.Objects;

namespace Quaberia.ERP.Sage50CAV2024_1.Helpers
{
    internal static class TraderHelper
    {
        #region Save

        /// <summary>
        /// Save the record as a new customer.
        /// </summary>
        public static bool PopulateAndSaveCustomer(Customer record, CustomerLedger customerLedger)
        {
            // Fields are written in a fixed order, then Save is called once, and its bool result
            // is returned unchanged.
            GeneralHelper.SetField(x => customerLedger.Name = x, record.Name, nameof(customerLedger.Name));
            GeneralHelper.SetField(x => customerLedger.CurrencyCode = x, record.CurrencyCode, nameof(customerLedger.CurrencyCode));
            GeneralHelper.SetField(x => customerLedger.Contact = x, record.Contact, nameof(customerLedger.Contact));
            GeneralHelper.SetField(x => customerLedger.Street1 = x, record.Street1, nameof(customerLedger.Street1));
            GeneralHelper.SetField(x => customerLedger.Street2 = x, record.Street2, nameof(customerLedger.Street2));
            GeneralHelper.SetField(x => customerLedger.City = x, record.City, nameof(customerLedger.City));
            GeneralHelper.SetField(x => customerLedger.Province = x, record.Province, nameof(customerLedger.Province));
            GeneralHelper.SetField(x => customerLedger.PostalCode = x, record.PostalCode, nameof(customerLedger.PostalCode));
            GeneralHelper.SetField(x => customerLedger.Country = x, record.Country, nameof(customerLedger.Country));
            GeneralHelper.SetField(x => customerLedger.Phone1 = x, record.Phone1, nameof(customerLedger.Phone1));
            GeneralHelper.SetField(x => customerLedger.Phone2 = x, record.Phone2, nameof(customerLedger.Phone2));
            GeneralHelper.SetField(x => customerLedger.Fax = x, record.Fax, nameof(customerLedger.Fax));
            GeneralHelper.SetField(x => customerLedger.Email = x, record.Email, nameof(customerLedger.Email));
            GeneralHelper.SetField(x => customerLedger.WebSite = x, record.Website, nameof(record.Website));
            GeneralHelper.SetField(x => customerLedger.PriceList = x, record.PriceList, nameof(customerLedger.PriceList));

            return customerLedger.Save();
        }

        /// <summary>
        /// Save the record as a new vendor.
        /// </summary>
        public static bool PopulateAndSaveVendor(Vendor record, VendorLedger vendorLedger)
        {
            // Same field set as the customer method, except that vendors have no price list.
            GeneralHelper.SetField(x => vendorLedger.Name = x, record.Name, nameof(vendorLedger.Name));
            GeneralHelper.SetField(x => vendorLedger.CurrencyCode = x, record.CurrencyCode, nameof(vendorLedger.CurrencyCode));
            GeneralHelper.SetField(x => vendorLedger.Contact = x, record.Contact, nameof(vendorLedger.Contact));
            GeneralHelper.SetField(x => vendorLedger.Street1 = x, record.Street1, nameof(vendorLedger.Street1));
            GeneralHelper.SetField(x => vendorLedger.Street2 = x, record.Street2, nameof(vendorLedger.Street2));
            GeneralHelper.SetField(x => vendorLedger.City = x, record.City, nameof(vendorLedger.City));
            GeneralHelper.SetField(x => vendorLedger.Province = x, record.Province, nameof(vendorLedger.Province));
            GeneralHelper.SetField(x => vendorLedger.PostalCode = x, record.PostalCode, nameof(vendorLedger.PostalCode));
            GeneralHelper.SetField(x => vendorLedger.Country = x, record.Country, nameof(vendorLedger.Country));
            GeneralHelper.SetField(x => vendorLedger.Phone1 = x, record.Phone1, nameof(vendorLedger.Phone1));
            GeneralHelper.SetField(x => vendorLedger.Phone2 = x, record.Phone2, nameof(vendorLedger.Phone2));
            GeneralHelper.SetField(x => vendorLedger.Fax = x, record.Fax, nameof(vendorLedger.Fax));
            GeneralHelper.SetField(x => vendorLedger.Email = x, record.Email, nameof(vendorLedger.Email));
            GeneralHelper.SetField(x => vendorLedger.WebSite = x, record.Website, nameof(record.Website));

            return vendorLedger.Save();
        }

        #endregion

        #region Lookup

        /// <summary>
        /// Pairs each requested match field with the customer's value, keeping the caller's order
        /// and any duplicates. Values may be null here, because emptiness is checked only in
        /// LookupTraderName.
        /// </summary>
        public static string LookupCustomerName(Customer customer, List<TraderMatchFieldEnum> matchFields, ILog log)
        {
            List<(TraderMatchFieldEnum Field, string Value)> lookups = new List<(TraderMatchFieldEnum Field, string Value)>();

            foreach (var matchField in matchFields)
            {
                string value;

                switch (matchField)
                {
                    // Although listed first, this branch is reached only by values outside the
                    // five handled cases, such as an integer cast to the enum. The whole lookup
                    // then throws before any query runs.
                    default: throw new ArgumentException($"The match field '{matchField}' is not supported");
                    case TraderMatchFieldEnum.Email: value = customer.Email; break;
                    case TraderMatchFieldEnum.Fax: value = customer.Fax; break;
                    case TraderMatchFieldEnum.Phone1: value = customer.Phone1; break;
                    case TraderMatchFieldEnum.Phone2: value = customer.Phone2; break;
                    case TraderMatchFieldEnum.PostalCode: value = customer.PostalCode; break;
                }

                lookups.Add((matchField, value));
            }

            // The table name also decides the wording of log messages, and only this exact string
            // is labelled customer.
            return LookupTraderName("tCustomr", lookups, log);
        }

        /// <summary>
        /// Mirror of LookupCustomerName that reads the vendor's fields and queries the vendor
        /// table.
        /// </summary>
        public static string LookupVendorName(Vendor vendor, List<TraderMatchFieldEnum> matchFields, ILog log)
        {
            List<(TraderMatchFieldEnum Field, string Value)> lookups = new List<(TraderMatchFieldEnum Field, string Value)>();

            foreach (var matchField in matchFields)
            {
                string value;

                switch (matchField)
                {
                    default: throw new ArgumentException($"The match field '{matchField}' is not supported");
                    case TraderMatchFieldEnum.Email: value = vendor.Email; break;
                    case TraderMatchFieldEnum.Fax: value = vendor.Fax; break;
                    case TraderMatchFieldEnum.Phone1: value = vendor.Phone1; break;
                    case TraderMatchFieldEnum.Phone2: value = vendor.Phone2; break;
                    case TraderMatchFieldEnum.PostalCode: value = vendor.PostalCode; break;
                }

                lookups.Add((matchField, value));
            }

            return LookupTraderName("tVendor", lookups, log);
        }

        private static string LookupTraderName(string table, List<(TraderMatchFieldEnum Field, string Value)> lookups, ILog log)
        {
            // An empty or null list throws, rather than leaving the query ending in a WHERE with
            // no conditions.
            if (lookups == null || lookups.Count == 0)
                throw new ArgumentException("At least one match field must be specified");

            // Any table other than tCustomr is described as vendor in messages.
            string name = table == "tCustomr" ? "customer" : "vendor";
            StringBuilder query = new StringBuilder();
            query.AppendFormat("SELECT {0}.sName FROM {0} WHERE ", table);
            for (int i = 0; i < lookups.Count; i++)
            {
                // One empty value abandons the whole lookup with null, so no partial match on the
                // remaining fields is tried. The caller can tell this from a no-match result only
                // by the log.
                if (string.IsNullOrEmpty(lookups[i].Value))
                {
                    log.Warning($"Matching by {lookups[i].Field} was specified, but no {lookups[i].Field} value was provided for the {name}");
                    return null;
                }

                if (i != 0)
                    query.Append(" AND ");

                // Each condition compares a mapped column to a quoted literal, with single quotes
                // doubled. For example, Phone1 and PostalCode with values 555 and O'X on vendors
                // give tVendor.sPhone1 = '555' AND tVendor.sPostalZip = 'O''X'.
                query.Append($"{table}.{TraderMatchFieldEnumToSqlField(lookups[i].Field)} = '{lookups[i].Value.Replace("'", "''")}'");
            }

            var queryStr = query.ToString();
            var sdkUtil = new SDKDatabaseUtility();
            // This count alone decides between error, match and no match below. The rows
            // themselves are fetched separately from the last query.
            int n = sdkUtil.RunSelectQuery(queryStr);
            var dataSet = sdkUtil.GetDataSetFromLastSelectQuery();
            // Criteria text for messages uses the raw values, without the quote doubling applied
            // to the query.
            var matchCriteriaStr = string.Join(" AND ", lookups.Select(l => $"{l.Field} = '{l.Value}'"));

            // Ambiguity is treated as an error: several matching traders throw instead of one
            // being picked.
            if (n > 1)
            {
                throw new Exception($"More than one {name} was found matching the following criteria: " + matchCriteriaStr);
            }
            else if (n == 1)
            {
                // Reads sName, the only column the query selects, from the first row of the first
                // table.
                string traderName = dataSet.Tables[0].Rows[0]["sName"].ToString();
                log.Debug($"The {name} '{traderName}' was found matching the following criteria: " + matchCriteriaStr);
                return traderName;
            }
            else
            {
                log.Warning($"No {name}s were found matching the following criteria: " + matchCriteriaStr);
                return null;
            }
        }

        /// <summary>
        /// Maps each match field to its column name, which is the same for the customer and vendor
        /// tables.
        /// </summary>
        private static string TraderMatchFieldEnumToSqlField(TraderMatchFieldEnum matchField)
        {
            switch (matchField)
            {
                case TraderMatchFieldEnum.Email: return "sEmail";
                case TraderMatchFieldEnum.Fax: return "sFax";
                case TraderMatchFieldEnum.Phone1: return "sPhone1";
                case TraderMatchFieldEnum.Phone2: return "sPhone2";
                case TraderMatchFieldEnum.PostalCode: return "sPostalZip";
            }

            // Null is reachable only for values outside the five cases, which both public lookup
            // methods reject before calling in.
            return null;
        }
        #endregion
    }
}
