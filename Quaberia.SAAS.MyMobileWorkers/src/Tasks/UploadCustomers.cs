/*
 * Imports customer records. The resource is a nested customer path, but the root element is
 * "customers", and results are read from the Customers part of a single
 * MyMobileWorkersResponseData. A record is paired with a response when its name equals the
 * response's customer_name. The failed and successful sets replace whatever the result data held
 * before.
 */
using System;
using System.Collections.Generic;
using Quaberia.Core.Attributes;
using Quaberia.SAAS.MyMobileWorkers.ApiClient.Objects;
using Quaberia.SAAS.MyMobileWorkers.ApiClient.Objects.ResponseObjects;

namespace Quaberia.SAAS.MyMobileWorkers.Tasks
{
    [TaskAttribute("Import Customers", "Workflow"), Serializable, HelpLink("mymobileworkers/import-customers.html")]
    public class UploadCustomers : MyMobileWorkersUploadBase<Customer, CustomerResponse, CustomerResponses>
    {
        public UploadCustomers() : base("customers")
        {
            Name = "Import Customers";
        }

        protected override string Resource()
        {
            return "companies/company/customers/customer";
        }

        protected override void AddFailedRecords(List<Customer> failed)
        {
            // Assigns the list itself, so only the latest failed set is kept.
            MyMobileWorkersDataFailed.Customers = failed;
        }

        protected override void AddSuccesfulRecords(List<Customer> successful)
        {
            MyMobileWorkersDataSuccessful.Customers = successful;
        }

        /// <summary>
        /// The response carries the name as customer_name, so this is the only link between a sent
        /// customer and its result, and customers that share a name match the same responses.
        /// </summary>
        protected override bool Match(Customer record, CustomerResponse response)
        {
            return record.name == response.customer_name;
        }

        protected override List<Customer> GetRecords()
        {
            return MyMobileWorkersData.Customers;
        }

        protected override CustomerResponses GetResponses(object responseData)
        {
            // Casts to the single MyMobileWorkersResponseData that the client's Upload returns for
            // a root, and takes its Customers part.
            return ((MyMobileWorkersResponseData)responseData).Customers;
        }

        protected override string Root()
        {
            return "customers";
        }
    }
}
