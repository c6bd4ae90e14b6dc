/*
 * Exports customer payments, optionally expanding each payment's customer and its dimension set
 * lines. When the customer is present, it also stamps that customer with an external id.
 */
using System.ComponentModel;
using Quaberia.Core.Attributes;
using static Quaberia.Core.RunTime;
using Quaberia.Microsoft.Dynamics365BusinessCentral.ApiClient;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Interface;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Model;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Objects;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.Tasks
{
    [Task("Export Customer Payments", "Workflow")]
    [HelpLink("https://docs.example/workflow/documentation/dynamics-365-business-central/export-customer-payments.html")]
    public class ExportCustomerPayments : BaseExportTask<CustomerPayment>
    {
        /// <summary>
        /// Also controls whether ProcessRecord has a customer to stamp, since the customer is only
        /// present when expanded.
        /// </summary>
        [Category("Export Settings")]
        [DisplayName("Export Customers")]
        [Description("Set to true to include customers in the export")]
        public bool ExportCustomers { get; set; }

        [Category("Export Settings")]
        [DisplayName("Export Dimension Set Lines")]
        [Description("Set to true to include dimension set lines in the export")]
        public bool ExportDimensionSetLines { get; set; }

        public ExportCustomerPayments() : base("customer_payments")
        {
            Name = "Export Customer Payments";
            ExportCustomers = false;
            ExportDimensionSetLines = false;
        }

        protected override IGettableApi<CustomerPayment> GetApi()
        {
            return Client.CustomerPayments;
        }

        /// <summary>
        /// Each switch adds one expand name independently; with both off, the request carries no
        /// expands.
        /// </summary>
        protected override void AddParameters(ODataParameters parameters)
        {
            if (ExportCustomers)
                parameters.Expand.Add("customer");

            if (ExportDimensionSetLines)
                parameters.Expand.Add("dimensionSetLines");
        }

        /// <summary>
        /// The customer's ExternalId comes from Truth.GetExternalId, keyed on the Business Central
        /// customer Id and the parent's Id. A payment whose customer is missing or has an empty Id
        /// is left unchanged.
        /// </summary>
        protected override void ProcessRecord(CustomerPayment record)
        {
            if (!string.IsNullOrEmpty(record.Customer?.Id))
                record.Customer.ExternalId = Truth.GetExternalId(
                  record.Customer, record.Customer.Id, Parent.Id);
        }
    }
}
