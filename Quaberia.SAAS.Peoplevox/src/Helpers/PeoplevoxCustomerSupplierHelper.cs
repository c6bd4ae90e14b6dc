/*
 * Finds, creates and renames customer and supplier records through a CSV-based save and get API. A
 * list of match fields drives two things: the reference built for a new record, which joins the
 * chosen non-empty values with hyphens, and the search clauses used to look up an existing record.
 * GetMatchOnValue supplies the value for each match field in both paths. Creating a record saves
 * the main record first and sends its addresses only after that save succeeds. Each public
 * operation reports failure through a bool result plus an out string that holds either the
 * reference or an error message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaberia.SAAS.Peoplevox.Enums;
using Quaberia.SAAS.Peoplevox.Objects;

namespace Quaberia.SAAS.Peoplevox.Helpers
{
    public static class PeoplevoxCustomerSupplierHelper
    {
        public static bool CreateCustomerFromSalesOrderData(PeoplevoxConnection connection, SalesOrder salesOrder, List<MatchCustomersSuppliersOnEnum> matchCustomersOn, out string customerReference)
        {
            var customerCustomReference = BuildCustomerReference(salesOrder.CustomerData, matchCustomersOn);

            // The reference is written onto the order's customer before serializing, so the CSV
            // row carries the same key that was built. The caller's SalesOrder keeps this value
            // after the call, even if the save fails.
            salesOrder.CustomerData.Reference = customerCustomReference;

            var csvCustomerData = new PeoplevoxSerializeHelper().DeserializeRecordsToCsv(new Customer[] { salesOrder.CustomerData });

            // Only this flag decides whether the address CSV is sent. The CSV on the next line is
            // built either way.
            var addresses = salesOrder.CustomerData.CustomerAddresses != null && salesOrder.CustomerData.CustomerAddresses.Count > 0;

            var csvAddressData = new PeoplevoxSerializeHelper().DeserializeRecordsToCsv(salesOrder.CustomerData.CustomerAddresses);

            // "Customers" is both the save template and the plural that CreateRecordFromData
            // singularizes for its messages and for the address template.
            return CreateRecordFromData(connection, salesOrder.CustomerData.Name, matchCustomersOn, addresses, customerCustomReference, csvCustomerData, csvAddressData, "Customers", out customerReference);
        }

        /// <summary>
        /// Follows the customer path but uses the supplier fields and the "Suppliers" template. The
        /// supplier's Reference is overwritten in place with the built key before serializing.
        /// </summary>
        public static bool CreateSupplierFromPurchaseOrderData(PeoplevoxConnection connection, PurchaseOrder purchaseOrder, List<MatchCustomersSuppliersOnEnum> matchSuppliersOn, out string supplierReference)
        {
            var supplierCustomReference = BuildSupplierReference(purchaseOrder.SupplierData, matchSuppliersOn);

            purchaseOrder.SupplierData.Reference = supplierCustomReference;

            var csvSupplierData = new PeoplevoxSerializeHelper().DeserializeRecordsToCsv(new Supplier[] { purchaseOrder.SupplierData });

            var addresses = purchaseOrder.SupplierData.SupplierAddresses != null && purchaseOrder.SupplierData.SupplierAddresses.Count > 0;

            var csvAddressData = new PeoplevoxSerializeHelper().DeserializeRecordsToCsv(purchaseOrder.SupplierData.SupplierAddresses);

            return CreateRecordFromData(connection, purchaseOrder.SupplierData.Name, matchSuppliersOn, addresses, supplierCustomReference, csvSupplierData, csvAddressData, "Suppliers", out supplierReference);
        }

        /// <summary>
        /// Returns true with the reference from the first save status, or false with an error
        /// message in the same out value. Callers must check the result to know which one the out
        /// string holds.
        /// </summary>
        private static bool CreateRecordFromData(PeoplevoxConnection connection, string name, List<MatchCustomersSuppliersOnEnum> matchOn, bool hasAddresses, string customerReference, string csvData, string addressesCsvData, string template, out string reference)
        {
            reference = string.Empty;

            // Singularizes the template name, so "Customers" becomes "Customer". That form is used
            // in the name error and in the address template, for example "Customer addresses".
            var recordType = System.Data.Entity.Design.PluralizationServices.PluralizationService.CreateService(System.Globalization.CultureInfo.GetCultureInfo("en-US")).Singularize(template);

            #region Check values of MatchOn fields to make sure we have something to work with

            // Only the name is required, and it is checked before any request is sent, so a
            // nameless record costs no API call.
            if (string.IsNullOrEmpty(name))
            {
                var message = string.Format("'{0}' is a required field on {1}, please provide this in your data and try again.", "Name", recordType.ToLower());
                reference = string.Format("There was an error creating the {0} record: {1}", recordType.ToLower(), message);
                    return false;
            }

            #endregion

            var addCustomerSupplierRequest = new PVXService.SaveRequest()
            {
                CsvData = csvData,
                TemplateName = template
            };

            // The address save depends on this response: it runs only inside the success branch
            // below, so addresses are never sent for a record that failed to save.
            var response = connection.Client.SaveData(connection.Credentials, addCustomerSupplierRequest);

            //If the response id is zero and statuses are returned then the save was a success.
            if (response.ResponseId == 0 && response.Statuses != null && response.Statuses.Count() > 0)
            {
                //If we have addresses which are being sent with our saving of the Customer/Supplier then we need to then upload these afterwards
                if (hasAddresses)
                {
                    // The same request object is reused, with only its CSV and template switched
                    // to the address data.
                    addCustomerSupplierRequest.CsvData = addressesCsvData;
                    addCustomerSupplierRequest.TemplateName = recordType + " addresses";

                    var addressResponse = connection.Client.SaveData(connection.Credentials, addCustomerSupplierRequest);

                    // An address failure is only logged, and only when logging is on. The method
                    // still returns true with the main record's reference.
                    if (addressResponse.ResponseId != 0 && Core.RunTime.CanLog)
                    {
                        Core.RunTime.ActiveWorkflow.Log.Warning(string.Format("There was an error creating the {0} address record {1}", template.ToLower(), addressResponse.Detail));
                    }
                }
                // The first status carries the new record's reference, which becomes the out
                // value.
                reference = response.Statuses[0].Reference;
                return true;
            }

            // This message uses the lowered plural template, for example "customers", followed by
            // the API's Detail text.
            reference = string.Format("There was an error creating the {0} record: {1}", template.ToLower(), response.Detail);
            return false;
        }

        /// <summary>
        /// Public so callers can compute the same key used at creation without creating anything.
        /// </summary>
        public static string BuildCustomerReference(Customer customer, List<MatchCustomersSuppliersOnEnum> matchCustomersOn)
        {
            return BuildRecordReference(customer.Name, customer.FirstName, customer.LastName, customer.Phone, customer.Mobile, customer.Email, matchCustomersOn);
        }

        public static string BuildSupplierReference(Supplier supplier, List<MatchCustomersSuppliersOnEnum> matchSuppliersOn)
        {
            return BuildRecordReference(supplier.Name, supplier.FirstName, supplier.LastName, supplier.Phone, supplier.Mobile, supplier.Email, matchSuppliersOn);
        }

        /// <summary>
        /// Appends each non-empty match value followed by a hyphen, then trims the final hyphen.
        /// Null or empty values are skipped: [Name, Phone] with no phone gives just the name. An
        /// empty list, or one whose values are all empty, returns an empty string. A match field
        /// listed twice repeats its value, for example "Acme-Acme".
        /// </summary>
        private static string BuildRecordReference(string name, string firstName, string lastName, string phone, string mobile, string email, List<MatchCustomersSuppliersOnEnum> matchRecordsOn)
        {
            var recordReference = string.Empty;

            foreach (var match in matchRecordsOn)
            {
                var matchOnValue = GetMatchOnValue(match, name, firstName, lastName, phone, mobile, email);
                if (!(string.IsNullOrEmpty(matchOnValue)))
                {
                    recordReference += string.Format("{0}-", matchOnValue);
                }
            }
            //Remove trailing -
            return recordReference.Length > 0 ? recordReference.Substring(0, recordReference.Length - 1) : recordReference;
        }

        /// <summary>
        /// The lowercase type passed here appears only in the skipped-field warning text.
        /// </summary>
        public static List<SearchClause> ConvertMatchCustomersSuppliersOnListToSearchClauses(Customer customer, List<MatchCustomersSuppliersOnEnum> matchOn)
        {
            return ConvertMatchCustomersSuppliersOnListToSearchClauses(customer.Name, customer.FirstName, customer.LastName, customer.Phone, customer.Mobile, customer.Email, matchOn, "customers");
        }

        public static List<SearchClause> ConvertMatchCustomersSuppliersOnListToSearchClauses(Supplier supplier, List<MatchCustomersSuppliersOnEnum> matchOn)
        {
            return ConvertMatchCustomersSuppliersOnListToSearchClauses(supplier.Name, supplier.FirstName, supplier.LastName, supplier.Phone, supplier.Mobile, supplier.Email, matchOn, "suppliers");
        }

        public static List<SearchClause> ConvertMatchCustomersSuppliersOnListToSearchClauses(string name, string firstName, string lastName, string phone, string mobile, string email, List<MatchCustomersSuppliersOnEnum> matchOn, string type)
        {
            var searchClauses = new List<SearchClause>();

            foreach (var match in matchOn)
            {
                var matchOnValue = GetMatchOnValue(match, name, firstName, lastName, phone, mobile, email);
                if (!(string.IsNullOrEmpty(matchOnValue)))
                {
                    searchClauses.Add(new SearchClause(match.ToString(), false, OperatorEnum.AND, ComparisonEnum.Equals2, matchOnValue));
                }
                else
                {
                    if (Core.RunTime.CanLog)
                    {
                        Core.RunTime.ActiveWorkflow.Log.Warning(string.Format("You are matching {0} on {1} but you have not provided a value in this field. Matching will be skipped for this record.", type, match.ToString()));
                    }
                }
            }

            return searchClauses;
        }

        /// <summary>
        /// Passes the "Customers" template. The result and out value follow RecordExists.
        /// </summary>
        public static bool CustomerExists(PeoplevoxConnection connection, Customer customer, List<SearchClause> matchCustomersOnSearchClauses, out string reference)
        {
            return RecordExists(connection, customer.Name, customer.FirstName, customer.LastName, customer.Phone, customer.Mobile, customer.Email, matchCustomersOnSearchClauses, "Customers", out reference);
        }

        /// <summary>
        /// Passes the "Suppliers" template. The result and out value follow RecordExists.
        /// </summary>
        public static bool SupplierExists(PeoplevoxConnection connection, Supplier supplier, List<SearchClause> matchSuppliersOnSearchClauses, out string reference)
        {
            return RecordExists(connection, supplier.Name, supplier.FirstName, supplier.LastName, supplier.Phone, supplier.Mobile, supplier.Email, matchSuppliersOnSearchClauses, "Suppliers", out reference);
        }

        /// <summary>
        /// True only when at least one record matches. The reference is then the Reference CSV column
        /// of the first data row. On false, the out value holds an error message or stays empty
        /// when nothing matched.
        /// </summary>
        private static bool RecordExists(PeoplevoxConnection connection, string name, string firstName, string lastName, string phone, string mobile, string email, List<SearchClause> matchRecordsOnSearchClauses, string template, out string reference)
        {
            reference = string.Empty;

            #region Checking if customer exists

            var getCustomerRequest = new PVXService.GetRequest();

            try
            {
                // Only one page of up to 100 rows is requested. The multiple-match warning below
                // relies on TotalCount, not on how many rows were read.
                getCustomerRequest.ItemsPerPage = 100;
                // This search string is also echoed in every error message below, so a failure
                // shows exactly what was searched for.
                getCustomerRequest.SearchClause = PeoplevoxApiHelper.ConvertSearchClausesToExportSettingString(matchRecordsOnSearchClauses, null, null, connection, "Customers", false);
                getCustomerRequest.TemplateName = template;

                var customerExistsResponse = connection.Client.GetData(connection.Credentials, getCustomerRequest);
                if (customerExistsResponse.ResponseId == 0)
                {
                    // The Detail is CSV with a header row first. The header row is split on commas;
                    // the record is read as CSV, so a quoted value may hold a comma.
                    var customerDataRecords = customerExistsResponse.Detail.Split('\n');
                    #region Checking if the reference field has been set up on the customer integration template, again this is nice for a user-friendly error.

                    // A header counts only if it equals the quoted token "Reference", quotes
                    // included.
                    var customerHeaders = customerDataRecords[0].Split(',');
                    var referencePresent = false;
                    var referenceIndex = 0;
                    foreach (var customerHeader in customerHeaders)
                    {
                        if (customerHeader.Equals("\"Reference\""))
                        {
                            // The loop stops at the first hit, so IndexOf returns the position of
                            // the header being iterated.
                            referenceIndex = Array.IndexOf(customerHeaders, customerHeader);
                            referencePresent = true;
                            break;
                        }
                    }
                    // Without a Reference column the method fails even when records matched, and
                    // the message explains how to set up the template.
                    if (!(referencePresent))
                    {
                        // Substring drops the last letter of the lowered template, turning
                        // "Suppliers" into "supplier".
                        reference = string.Format("There was an error checking if the {0} '{1}' exists: {2}", template.ToLower().Substring(0, template.Length - 1), getCustomerRequest.SearchClause, "The integration template is not set up correctly. Please login to Peoplevox, go to Integration, configure the template, select the Export Tab and set the Reference field to Reference.");

                        return false;
                    }

                    #endregion

                    #region Customer exists, we check the number of customers found and pass this back to Quaberia so orders are updated with the correct customer and error is logged.

                    // A zero count skips this block and returns false with an empty reference,
                    // which is the "not found" outcome rather than an error.
                    if (customerExistsResponse.TotalCount > 0)
                    {
                        // Takes the column under the Reference header as the reference.
                        var customerDataRecord = PeoplevoxSerializeHelper.ParseCsv(customerExistsResponse.Detail)[1];
                        // Row 0 of the parsed CSV is the header, so row 1 is the first matching
                        // record.
                        reference = customerDataRecord[referenceIndex];

                        // Removes one pair of surrounding quotes from the reference.
                        if (customerDataRecord[referenceIndex].StartsWith("\"") && customerDataRecord[referenceIndex].EndsWith("\""))
                        {
                            reference = customerDataRecord[referenceIndex].Substring(1, customerDataRecord[referenceIndex].Length - 2);
                        }
                        // With several matches the first row wins; the warning is written only
                        // when logging is on.
                        if (customerExistsResponse.TotalCount > 1 && Core.RunTime.CanLog)
                        {
                            Core.RunTime.ActiveWorkflow.Log.Warning(string.Format("There was more than one {0} found matching your criteria '{1}'. The first match found ({2}) has been selected.", template.ToLower().Substring(0, template.Length - 1), getCustomerRequest.SearchClause, reference));
                        }
                        return true;
                    }

                    #endregion
                }
                else
                {
                    reference = string.Format("There was an error checking if the {0} '{1}' exists: {2}", template.ToLower().Substring(0, template.Length - 1), getCustomerRequest.SearchClause, customerExistsResponse.Detail);
                    return false;
                }
            }
            catch (Exception ex)
            {
                // Exceptions from the request or parsing become a message, and the method then
                // returns false below.
                reference = string.Format("There was an error checking if the {0} '{1}' exists: {2}", template.ToLower().Substring(0, template.Length - 1), getCustomerRequest.SearchClause, ex.Message);
            }

            #endregion

            return false;
        }

        /// <summary>
        /// Looks up the customer whose Reference equals the order's Customer value, replaces its
        /// Name with the order's ContactName, and saves the whole record back through the same
        /// template. Returns true only when exactly one customer matched and the save succeeded.
        /// Otherwise errorMsg says which step failed.
        /// </summary>
        public static bool UpdateCustomerNameFromSalesOrderData(PeoplevoxConnection connection, SalesOrder record, out string errorMsg)
        {
            errorMsg = "";
            
            // Double quotes in the reference are doubled inside the search string, so A"B becomes
            // Reference.Equals("A""B"). A null Customer gives Reference.Equals("").
            var getRequest = new PVXService.GetRequest
            {
                ItemsPerPage = 1,
                PageNo = 1,
                SearchClause = "Reference.Equals(\"" + record.Customer?.Replace("\"", "\"\"") + "\")",
                TemplateName = "Customers"
            };

            try
            {
                var customerResponse = connection.Client.GetData(connection.Credentials, getRequest);
                // More than one match, or a non-zero ResponseId, falls through to the last else
                // branch, which reports the response Detail.
                if (customerResponse.ResponseId == 0 && customerResponse.TotalCount == 1)
                {
                    var serializer = new PeoplevoxSerializeHelper();
                    // The Detail CSV is read back into Customer objects, and the first is the
                    // single match found.
                    var customer = serializer.Serialize<Customer, Customers>(customerResponse.Detail).First();

                    // Only Name is changed; every other field read from the response is saved back
                    // as it was.
                    customer.Name = record.ContactName;

                    var saveRequest = new PVXService.SaveRequest
                    {
                        CsvData = serializer.DeserializeRecordsToCsv(new Objects.Customer[] { customer }),
                        TemplateName = getRequest.TemplateName
                    };

                    var saveResponse = connection.Client.SaveData(connection.Credentials, saveRequest);

                    if (saveResponse.ResponseId == 0)
                    {
                        return true;
                    }
                    else
                    {
                        errorMsg = string.Format("There was an error updating the customer name for sales order '{0}' customer '{1}' in Peoplevox: {2}",
                        record.SalesOrderNumber, record.Customer, saveResponse.Detail);
                    }
                }
                else if (customerResponse.ResponseId == 0 && customerResponse.TotalCount < 1)
                {
                    errorMsg = string.Format("There was an error updating the customer name for sales order '{0}' customer '{1}' in Peoplevox: {2}",
                        record.SalesOrderNumber, record.Customer, "The customer could not be found.");
                }
                else
                {
                    errorMsg = string.Format("There was an error updating the customer name for sales order '{0}' customer '{1}' in Peoplevox: {2}",
                        record.SalesOrderNumber, record.Customer, customerResponse.Detail);
                }

            }
            catch (Exception ex)
            {
                errorMsg = string.Format("There was an error updating the customer name for sales order '{0}' customer '{1}' in Peoplevox: {2}",
                        record.SalesOrderNumber, record.Customer, ex.Message);
            }

            return false;
        }

        /// <summary>
        /// Enum values not listed here return an empty string. Both callers treat that as "no
        /// value" and skip the field.
        /// </summary>
        private static string GetMatchOnValue(MatchCustomersSuppliersOnEnum match, string name, string firstName, string lastName, string phone, string mobile, string email)
        {
            switch (match)
            {
                case MatchCustomersSuppliersOnEnum.Name:
                    return name;
                case MatchCustomersSuppliersOnEnum.FirstName:
                    return firstName;
                case MatchCustomersSuppliersOnEnum.LastName:
                    return lastName;
                case MatchCustomersSuppliersOnEnum.Phone:
                    return phone;
                case MatchCustomersSuppliersOnEnum.Mobile:
                    return mobile;
                case MatchCustomersSuppliersOnEnum.Email:
                    return email;
            }
            return string.Empty;
        }
    }
}
