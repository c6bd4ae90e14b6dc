using System.ServiceModel;
using Quaberia.Core;
using Quaberia.Microsoft.Nav.ServiceReferenceRef;

namespace Quaberia.Microsoft.Nav.Helpers
{
    /// <summary>
    /// Finds and writes customers through the Customers page.
    /// </summary>
    public static class CustomerHelper
    {
        /// <summary>
        /// True when a customer with this number exists; key is then its record key, else null.
        /// </summary>
        public static bool CustomerExists(Customers_PortClient client, string no, out string key)
        {
            var found = client.ReadMultiple(new[] { new Customers_Filter { Field = Customers_Fields.No, Criteria = no } }, null, 1);
            key = found.Length > 0 ? found[0].Key : null;
            return key != null;
        }

        /// <summary>
        /// Updates the customer with the same number, or creates it when there is none (NAV gives
        /// it a number when it has none). The key and number NAV answers with are set on the
        /// customer. A fault the service answers with is logged and gives false.
        /// </summary>
        public static bool UploadCustomer(Customers_PortClient client, Customers customer)
        {
            var record = customer;
            try
            {
                string key;
                if (!string.IsNullOrEmpty(customer.No) && CustomerExists(client, customer.No, out key))
                {
                    customer.Key = key;
                    client.Update(ref record);
                }
                else
                {
                    client.Create(ref record);
                }
            }
            catch (FaultException ex)
            {
                if (RunTime.CanLog)
                {
                    RunTime.ActiveWorkflow.Log.Error($"Customer {customer.No} {customer.Name}: {ex.Message}");
                }
                return false;
            }

            customer.Key = record.Key;
            customer.No = record.No;
            return true;
        }
    }
}
