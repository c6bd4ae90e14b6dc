/*
 * Exports invoices through the date-filterable download task, optionally attaching each invoice's
 * order and the customer read from that order. The order and customer helpers exist only during
 * RunMagentoInternal: they are created before the base run, used by ProcessRecord during it, and
 * set to null afterwards. Requesting customers without orders is rejected up front because the
 * customer lookup needs the order.
 */
using System;
using System.ComponentModel;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.MagentoV2.ApiClient;
using Quaberia.Ecommerce.MagentoV2.Objects;

namespace Quaberia.Ecommerce.MagentoV2.Tasks
{
    [Task("Export Invoices", "Workflow")]
    [HelpLink("magento-v2/export-invoices.html")]
    public class DownloadInvoices : BaseMagentoV2DateFilterableDownloadTask<Invoice>
    {
        [Category("Export Settings")]
        [DisplayName("Export Customers")]
        [Description("Optionally export the related customer record to the record.")]
        public bool DownloadCustomers { get; set; }

        [Category("Export Settings")]
        [DisplayName("Export Orders")]
        [Description("Set to true to download the order related to each credit memo.")]
        public bool DownloadOrders { get; set; }

        [Category("Export Settings")]
        [DisplayName("Ignore Related Record Errors")]
        [Description("Set to true to ignore any errors that occur when fetching related records and continue the export regardless.")]
        public bool IgnoreRelatedRecordErrors { get; set; }

        public DownloadInvoices()
            : base("magento_export_invoices.xml")
        {
            this.Name = "Export Invoices";

            this.DownloadCustomers = false;
            this.DownloadOrders = false;
            this.IgnoreRelatedRecordErrors = false;
        }

        protected override QuaberiaObject RunMagentoInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            if (this.DownloadCustomers && !this.DownloadOrders)
            {
                throw new Exception("Export Customers is true and Export Orders is false. It is not valid to export customers without exporting orders because order data is required to retrieve the customer data. Please enable both Export Orders and Export Customers and run the task again.");
            }

            // Helpers are built per run rather than in Initialise. If the base run throws, the
            // reset below is skipped, but the next run replaces them anyway.
            _customerHelper = new CustomerHelper(this.ApiClient);
            _orderHelper = new OrderHelper(this.ApiClient);

            var output = base.RunMagentoInternal(progress, log, input);

            _customerHelper = null;
            _orderHelper = null;

            return output;
        }

        protected override string GetResource()
        {
            return "invoices";
        }

        protected internal override void ProcessRecord(Invoice record)
        {
            base.ProcessRecord(record);

            if (this.DownloadOrders)
            {
                // Invoices without an order id skip both the order and the customer lookups.
                if (record?.order_id != null && record.order_id.HasValue)
                {
                    record.order = _orderHelper.GetOrder(record?.order_id, this.Parent.Log, IgnoreRelatedRecordErrors);
                    if (this.DownloadCustomers)
                    {
                        // When the order lookup returns null, the customer lookup is skipped,
                        // since it reads from the order.
                        if (record?.order != null)
                        {
                            record.customer = _customerHelper.GetCustomerFromOrder(record.order, this.Parent.Log, IgnoreRelatedRecordErrors);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// These are null outside RunMagentoInternal, and ProcessRecord depends on them being set.
        /// </summary>
        private CustomerHelper _customerHelper;
        private OrderHelper _orderHelper;
    }
}
