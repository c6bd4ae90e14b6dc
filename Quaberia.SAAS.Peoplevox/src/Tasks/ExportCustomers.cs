/*
 * Exports Peoplevox customers, using the email as the internal id and Reference as the external
 * id. The Customers template lacks address columns, so GetSubClasses fetches them from the
 * Customer addresses template for the whole batch in one paged query. It then attaches each
 * address to the customer with the same reference.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaberia.Core.Attributes;
using Quaberia.Core.Objects;
using Quaberia.SAAS.Peoplevox.Objects;
using Quaberia.SAAS.Peoplevox.PVXService;

namespace Quaberia.SAAS.Peoplevox.Tasks
{
    [Serializable]
    [Task("Export Customers", "Workflow"), HelpLink("peoplevox/export-customers.html")]
    public class ExportCustomers : PeoplevoxBaseExportRequest<Customer, Customers>
    {
        public ExportCustomers() : base("customers")
        {
            this.Name = $"Export Customers";
        }

        protected override string GetExternalId(Customer record)
        {
            return record.Reference;
        }

        protected override string GetInternalId(Customer record)
        {
            return record.Email;
        }

        //Template has a limited number of columns available, so bringing this back in manually
        protected override void GetSubClasses(List<Customer> records)
        {
            var customerAddresses = new List<CustomerAddress>();
            var sc = new System.Text.StringBuilder();

            foreach (var customer in records)
            {
                // Every customer reference is joined into one OR clause, and any embedded double
                // quote is doubled. References A and B give CustomerReference.Equals("A") OR
                // CustomerReference.Equals("B") once the trailing " OR " is removed.
                sc.Append($"CustomerReference.Equals(\"{customer.Reference?.Replace("\"", "\"\"")}\") OR ");
            }

            var scString = sc.ToString();

            var pageNo = 0;
            var response = new IntegrationResponse();
            // Pages of 100 are fetched until the gathered count reaches the server's TotalCount,
            // so 250 addresses take pages 1, 2 and 3. On cancellation the result is marked
            // Cancelled, and the addresses already gathered are still attached.
            do
            {
                if (Progress.Cancelled)
                {
                    LastResult = ResultCode.Cancelled;
                    break;
                }

                //get customer addresses from Peoplevox
                GetRequest request = new GetRequest();
                request.ItemsPerPage = 100;
                request.PageNo = ++pageNo;
                request.TemplateName = "Customer addresses";
                // Cuts the last four characters, which are the " OR " appended after the final
                // reference.
                request.SearchClause = sc.ToString().Substring(0, scString.Length - 4);

                response = PeoplevoxConnection.Client.GetData(PeoplevoxConnection.Credentials, request);
                // An empty Detail counts as a page with no rows. A non-zero ResponseId aborts the
                // export with Detail as the exception message.
                if (response.ResponseId == 0)
                {
                    var data = string.IsNullOrEmpty(response.Detail) ? new List<CustomerAddress>() : _serializeHelper.Serialize<CustomerAddress, List<CustomerAddress>>(response.Detail);
                    customerAddresses.AddRange(data);
                }
                else throw new Exception(response.Detail);

            } while (customerAddresses.Count < response.TotalCount);

            foreach (Customer c in records)
            {
                // A customer can receive several addresses, and an address whose reference matches
                // no customer in the batch is discarded.
                c.CustomerAddresses.AddRange(customerAddresses.Where(ca => ca.CustomerReference.Equals(c.Reference)));
            }
        }

        protected override string Template()
        {
            return "Customers";
        }
    }
}
