/*
 * Exports credit memos through the date-filterable download task and can enrich each one with its
 * order, the customer taken from that order, and the product behind each item. The customer, order
 * and product helpers are built in Initialise over the task's API client and do the lookups in
 * ProcessRecord, each receiving IgnoreRelatedRecordErrors. Because the customer is read from the
 * order, RunMagentoInternal refuses to run when customers are requested without orders.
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
    [Task("Export Credit Memos", "Workflow")]
    [HelpLink("magento-v2/export-credit-memos.html")]
    public class DownloadCreditMemos : BaseMagentoV2DateFilterableDownloadTask<CreditMemo>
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
        [DisplayName("Export Products")]
        [Description("Optionally export the related product record for each order item.")]
        public bool ExportProducts { get; set; }

        [Category("Export Settings")]
        [DisplayName("Ignore Related Record Errors")]
        [Description("Set to true to ignore any errors that occur when fetching related records and continue the export regardless.")]
        public bool IgnoreRelatedRecordErrors { get; set; }

        public DownloadCreditMemos()
            : base("magento_export_credit_memos.xml")
        {
            this.Name = "Export Credit Memos";

            this.DownloadCustomers = false;
            this.DownloadOrders = false;
            this.ExportProducts = false;
            IgnoreRelatedRecordErrors = false;
        }

        protected override void Initialise()
        {
            _customerHelper = new CustomerHelper(this.ApiClient);
            _orderHelper = new OrderHelper(this.ApiClient);
            _productHelper = new ProductHelper(this.ApiClient);
        }

        protected override QuaberiaObject RunMagentoInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            // The check comes before the base run is called, so the invalid combination stops the
            // task before any download work starts.
            if (this.DownloadCustomers && !this.DownloadOrders)
            {
                throw new Exception("Export Customers is true and Export Orders is false. It is not valid to export customers without exporting orders because order data is required to retrieve the customer data. Please enable both Export Orders and Export Customers and run the task again.");
            }

            return base.RunMagentoInternal(progress, log, input);
        }

        protected override string GetResource()
        {
            return "creditmemos";
        }

        protected internal override void ProcessRecord(CreditMemo record)
        {
            // Base processing runs first, then the related records are attached to the same memo.
            base.ProcessRecord(record);

            if (this.DownloadOrders)
            {
                record.order = this._orderHelper.GetOrder(record.order_id, this.Parent.Log, IgnoreRelatedRecordErrors);

                // This is nested under the order download because GetCustomerFromOrder needs the
                // order fetched just above.
                if (this.DownloadCustomers)
                {
                    record.customer =
                        this._customerHelper.GetCustomerFromOrder(record.order, this.Parent.Log, IgnoreRelatedRecordErrors);
                }
            }

            if (ExportProducts && record != null)
            {
                // Product lookups for the order's items sit inside this memo items check. A memo
                // with no items therefore leaves its order's items without products, even when
                // orders are downloaded.
                if (record.items?.Length > 0)
                {
                    foreach (var item in record.items)
                    {
                        item.product = this._productHelper.GetProduct(item?.product_id, this.Parent.Log, IgnoreRelatedRecordErrors);
                    }

                    // Order items are only enriched when orders were downloaded and the fetched
                    // order has items.
                    if (this.DownloadOrders && record?.order?.items?.Length > 0)
                    {
                        foreach (var item in record.order.items)
                        {
                            item.product = this._productHelper.GetProduct(item?.product_id, this.Parent.Log, IgnoreRelatedRecordErrors);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// These helpers are created in Initialise and shared by every ProcessRecord call.
        /// </summary>
        private CustomerHelper _customerHelper;
        private OrderHelper _orderHelper;
        private ProductHelper _productHelper;
    }
}
