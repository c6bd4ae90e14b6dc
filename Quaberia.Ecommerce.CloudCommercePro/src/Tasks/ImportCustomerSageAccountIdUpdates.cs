/*
 * Pushes Sage account references into Cloud Commerce Pro customers, one CustomerUpdate record per
 * call. Each record is validated, then sent as a SetSageAccountID request with the connection's
 * BrandID and SecurityHash. The outcome is written back onto the record: API faults and error
 * messages are logged and stored, while a success stores the returned customer. The ApiFaults and
 * ErrorMessage flags are reassigned on every call, so they describe only the most recent record.
 */
using System;
using System.Drawing.Design;
using System.Linq;
using Quaberia.Core.Attributes;
using Quaberia.Ecommerce.CloudCommercePro.Clients;
using Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerService;
using Quaberia.Ecommerce.CloudCommercePro.Objects;

namespace Quaberia.Ecommerce.CloudCommercePro.Tasks
{
    [Serializable]
    [TaskAttribute("Import Customer Sage Reference Updates", "Workflow")]
    [HelpLink("cloud-commerce-pro/import-customer-account-references.html")]
    public class ImportCustomerSageAccountIdUpdates : CloudCommerceProBaseImport<CustomerUpdate, CustomerUpdateList>
    {
        public ImportCustomerSageAccountIdUpdates()
            : base("customer_updates")
        {
            Name = "Import Customer Sage Reference Updates";
        }

        /// <summary>
        /// Returns false when the service reports faults or an error, and otherwise returns the
        /// service's own Success flag. Missing input throws instead of returning.
        /// </summary>
        protected override bool CloudCommerceProImport(CustomerUpdate record)
        {
            var client = new CloudCommerceProCustomersClient("BasicHttpsBinding_ICCPApiCustomerService", CloudCommerceProConnection.Environment, this.DebugLoggingEnabled);

            // The checks run in this order so the message names exactly what is missing.
            // CustomerID 0 with an empty SageAccountID hits this check, CustomerID 0 alone hits
            // the next, and an empty SageAccountID alone hits the third.
            if (record.CustomerID == 0 && string.IsNullOrEmpty(record.SageAccountID))
            {
                throw new Exception(string.Format("Failed to update customer {0}: Missing CustomerID and SageAccountID", record.ExternalId));
            }

            if(record.CustomerID == 0)
            {
                throw new Exception(string.Format("Failed to update customer {0}: Missing CustomerID.", record.ExternalId));
            }

            if(string.IsNullOrEmpty(record.SageAccountID))
            {
                // The CustomerID is known to be non-zero at this point, so this message identifies
                // the record by it rather than by ExternalId.
                throw new Exception(string.Format("Failed to update customer {0}: Missing SageAccountID.", record.CustomerID));
            }

            var recordToSet = new SetSageAccountIDRequest()
            {
                CustomerID = record.CustomerID,
                SageAccountID = record.SageAccountID
            };

            var request = new RequestObjectOfSetSageAccountIDRequest()
            {
                BrandID = CloudCommerceProConnection.BrandID.Value,
                Content = recordToSet,
                SecurityHash = CloudCommerceProConnection.SecurityHash
            };

            var result = client.SetSageAccountID(request);

            // A non-null but empty Errors collection counts as no faults.
            ApiFaults = result.Errors != null && result.Errors.Count() > 0;
            ErrorMessage = !string.IsNullOrEmpty(result.ErrorMessage);

            // Faults and an error message can both be present. Each is recorded on the record and
            // logged before false is returned.
            if (ApiFaults || ErrorMessage)
            {
                if (ApiFaults)
                {
                    record.ApiFaults = (ApiFaultList)result.Errors;

                    foreach (var fault in record.ApiFaults)
                    {
                        Log.Error(string.Format("Api Fault (Record {0}): {1}", record.ExternalId, fault.Message));
                    }
                }

                if (ErrorMessage)
                {
                    record.Error = new Objects.Error(result.ErrorLevel, result.ErrorMessage);
                    Log.Error(string.Format("Error (Record {0}): {1}", record.ExternalId, record.Error.ToString()));
                }

                return false;
            }
            else
            {
                // Success can still be false here with no error message. In that case false is
                // returned and nothing is logged.
                record.Customer = result.Content;
                return result.Success;
            }
        }

        /// <summary>
        /// The customer ID becomes the record's internal identifier.
        /// </summary>
        protected override string InternalId(CustomerUpdate record)
        {
            return record.CustomerID.ToString();
        }
    }
}
