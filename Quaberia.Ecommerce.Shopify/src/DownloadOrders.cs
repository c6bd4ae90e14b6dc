using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Quaberia.Core.Attributes;
using Quaberia.Ecommerce.Shopify.Helpers;
using Quaberia.Ecommerce.Shopify.Model;
using Quaberia.Ecommerce.Shopify.Objects;

namespace Quaberia.Ecommerce.Shopify
{
    [Serializable]
    /// <summary>
    /// Task for downloading Orders
    /// </summary>
    [Task("Export Orders", "Workflow")]
    [HelpLink("shopify/export-orders.html")]
    public class DownloadOrders : BaseDateFilterableDownloadTask<Order, OrderListResponse>
    {
        /// <summary>
        /// The status of the orders to filter. Can be set to open, closed, cancelled, or any. The default value is any.
        /// </summary>
        /// <value>The status of the orders to filter. Can be set to open, closed, cancelled, or any. The default value is any.</value>
        [Category("Export Settings")]
        [DisplayName("Status")]
        [Description("The status of the orders to export")]
        public OrderStatus Status { get; set; }

        /// <summary>
        /// The financial status of the orders to filter. Can be set to authorized, paid, partially_paid, partially_refunded, pending, refunded, unpaid, or voided.
        /// </summary>
        /// <value>The financial status of the orders to filter. Can be set to authorized, paid, partially_paid, partially_refunded, pending, refunded, unpaid, or voided.</value>
        [Category("Export Settings")]
        [DisplayName("Financial Status")]
        [Description("The financial status of the orders to export")]
        public FinancialStatusEnum FinancialStatus { get; set; }

        /// <summary>
        /// The fulfillment status of the orders to filter. Can be set to shipped, partial, unshipped, or unfulfilled.
        /// </summary>
        /// <value>The fulfillment status of the orders to filter. Can be set to shipped, partial, unshipped, or unfulfilled.</value>
        [Category("Export Settings")]
        [DisplayName("Fulfillment Status")]
        [Description("The fulfillment status of the orders to export")]
        public FulfillmentStatusEnum FulfillmentStatus { get; set; }

        /// <summary>
        /// The date from which orders are exported.
        /// </summary>
        /// <value>The date from which orders are exported.</value>
        [Category("Export Settings")]
        [DisplayName("Start Date")]
        [Description("Start date to export orders. Only orders created beyond this date will be exported.")]
        public DateTime DownloadFrom { get; set; }

        /// <summary>
        /// To determine whether custom customer data will be exported.
        /// </summary>
        /// <value>To determine whether custom customer data will be exported.</value>
        [Category("Export Settings")]
        [DisplayName("Export Customer Meta Fields")]
        [Description("Optionally export the data within custom meta fields on Shopify customers.")]
        public bool ExportCustomerMetaFields { get; set; }

        /// <summary>
        /// To determine whether fulfillment order information is exported.
        /// </summary>
        /// <value>To determine whether fulfillment order information is exported.</value>
        [Category("Export Settings")]
        [DisplayName("Export Fulfillment Order")]
        [Description("Optionally export fulfillment order information for each order from Shopify.")]
        public bool ExportFulfillmentOrders { get; set; }

        /// <summary>
        /// To determine whether custom order data will be exported.
        /// </summary>
        /// <value>To determine whether custom order data will be exported.</value>
        [Category("Export Settings")]
        [DisplayName("Export Order Meta Fields")]
        [Description("Optionally export the data within custom meta fields on Shopify orders.")]
        public bool ExportMetaData { get; set; }

        /// <summary>
        /// To determine whether product information related to the line items should also be exported.
        /// </summary>
        /// <value>To determine whether product information related to the line items should also be exported.</value>
        [Category("Export Settings")]
        [DisplayName("Export Products")]
        [Description("Optionally export the product information related to each line item.")]
        public bool ExportProducts { get; set; }

        /// <summary>
        /// To determine whether custom product data will be exported.
        /// </summary>
        /// <value>To determine whether custom product data will be exported.</value>
        [Category("Export Settings")]
        [DisplayName("Export Product Meta Fields")]
        [Description("Optionally export the data within custom meta fields on Shopify products.")]
        public bool ExportProductMetaFields { get; set; }

        /// <summary>
        /// To determine whether risk information is exported.
        /// </summary>
        /// <value>To determine whether risk information is exported.</value>
        [Category("Export Settings")]
        [DisplayName("Export Risks")]
        [Description("Optionally export risk information for each order from Shopify.")]
        public bool ExportRisks { get; set; }

        /// <summary>
        /// The charge transaction associated with each order made with the Shopify Payments gateway.
        /// </summary>
        /// <value>To determine whether Shopify Payments transaction data will be exported.</value>
        [Category("Export Settings")]
        [DisplayName("Export Shopify Payments Transactions")]
        [Description("Optionally export the charge transaction associated with each order placed via the Shopify Payments gateway from your Shopify Payments account.")]
        public bool ExportShopifyPaymentsTransactions { get; set; }

        /// <summary>
        /// To determine whether information for easily retrieving order transaction is exported.
        /// </summary>
        /// <value>To determine whether information for easily retrieving order transaction is exported.</value>
        [Category("Export Settings")]
        [DisplayName("Export Transactions")]
        [Description("Optionally export transactions associated with each order from Shopify.")]
        public bool ExportTransactions { get; set; }

        /// <summary>
        /// To determine whether variant information related to the line items should also be exported.
        /// </summary>
        /// <value>To determine whether variant information related to the line items should also be exported.</value>
        [Category("Export Settings")]
        [DisplayName("Export Variants")]
        [Description("Optionally export the variant information related to each line item.")]
        public bool ExportVariants { get; set; }

        /// <summary>
        /// To determine whether custom variant data will be exported.
        /// </summary>
        /// <value>To determine whether custom variant data will be exported.</value>
        [Category("Export Settings")]
        [DisplayName("Export Variant Meta Fields")]
        [Description("Optionally export the data within custom meta fields on Shopify variants.")]
        public bool ExportVariantMetaFields { get; set; }

        public DownloadOrders() : base("orders")
        {
            Name = "Export Orders";
            // DownloadAll and DownloadDate are kept only so that older settings can be upgraded.
            // See Upgrade.
            DownloadAll = false;
            DownloadDate = DateTime.Now;
            // The start date defaults to the moment the task is created, so a new task exports no
            // older orders until the date is changed.
            DownloadFrom = DateTime.Now;
            Status = OrderStatus.Any;
            FinancialStatus = FinancialStatusEnum.Any;
            FulfillmentStatus = FulfillmentStatusEnum.Any;
            ExportCustomerMetaFields = false;
            ExportFulfillmentOrders = false;
            ExportMetaData = false;
            ExportProducts = false;
            ExportProductMetaFields = false;
            ExportRisks = false;
            ExportShopifyPaymentsTransactions = false;
            ExportTransactions = false;
            ExportVariants = false;
            ExportVariantMetaFields = false;
        }

        protected override void Initialise()
        {
            // Resets the Shopify Payments paging state and every lookup cache at the start of each
            // run, so nothing fetched in one run is reused in the next.
            _moreShopifyPaymentsPages = true;
            _nextShopifyPaymentsPage = null;
            // Both dates start at the current UTC time. The first order paid via Shopify Payments
            // is therefore always at or before the charge date, which forces at least one page of
            // balance transactions to be fetched.
            _earliestOrderDate = DateTime.UtcNow;
            _earliestShopifyPaymentsDate = _earliestOrderDate;
            _shopifyPaymentsCache = new Dictionary<long, BalanceTransaction>();
            _shopifyProductsCache = new Dictionary<long, Product>();
            _shopifyVariantsCache = new Dictionary<long, Variant>();
            _shopifyCustomerMetafieldsCache = new Dictionary<long, List<MetaField>>();
            _shopifyProductMetafieldsCache = new Dictionary<long, List<MetaField>>();
            _shopifyVariantMetafieldsCache = new Dictionary<long, List<MetaField>>();
        }

        protected override int? CountRecords()
        {
            // Enum names become query values by lower-casing, e.g. Partially_Paid gives
            // "partially_paid" and Any gives "any". Renaming an enum member changes the value sent
            // to Shopify.
            var status = Status.ToString().ToLower();
            var financialStatus = FinancialStatus.ToString().ToLower();
            var fulfillmentStatus = FulfillmentStatus.ToString().ToLower();

            // Exports other than New filter on creation from DownloadFrom and on update from GetDateFilter(). New
            // exports have no update filter and use the later of the two start dates.
            if (ExportSettings.ExportType != Core.Objects.ExportTypeEnum.New)
            {
                return Client.Orders.GetOrderCount(TimeZoneInfo.ConvertTimeToUtc(DownloadFrom), updatedAtMin: GetDateFilter(), status: status, financialStatus: financialStatus, fulfillmentStatus: fulfillmentStatus).Count;
            }

            // With DownloadFrom on 1 March and DateTimeCreated on 10 March, counting starts at 10
            // March. The local time is converted to UTC because the API filters on UTC.
            var createdAtMin = TimeZoneInfo.ConvertTimeToUtc(DownloadFrom > ExportSettings.DateTimeCreated ? DownloadFrom : ExportSettings.DateTimeCreated);
            return Client.Orders.GetOrderCount(createdAtMin, status: status, financialStatus: financialStatus, fulfillmentStatus: fulfillmentStatus).Count;
        }

        protected override OrderListResponse GetRecords()
        {
            var status = Status.ToString().ToLower();
            var financialStatus = FinancialStatus.ToString().ToLower();
            var fulfillmentStatus = FulfillmentStatus.ToString().ToLower();

            // Keep this branching the same as in CountRecords, so the count matches the records
            // returned.
            if (ExportSettings.ExportType != Core.Objects.ExportTypeEnum.New)
            {
                return Client.Orders.GetOrders(PageSize, TimeZoneInfo.ConvertTimeToUtc(DownloadFrom), updatedAtMin: GetDateFilter(), status: status, financialStatus: financialStatus, fulfillmentStatus: fulfillmentStatus);
            }

            var createdAtMin = TimeZoneInfo.ConvertTimeToUtc(DownloadFrom > ExportSettings.DateTimeCreated ? DownloadFrom : ExportSettings.DateTimeCreated);
            return Client.Orders.GetOrders(PageSize, createdAtMin, status: status, financialStatus: financialStatus, fulfillmentStatus: fulfillmentStatus);
        }

        protected override List<Order> GetRecordsById(List<long> ids)
        {
            // Lookup by id applies only the order status filter. The financial, fulfillment and
            // date filters are not sent.
            var status = Status.ToString().ToLower();

            return Client.Orders.GetOrders(PageSize, status: status, ids: ids).Orders;
        }

        protected override void ProcessRecords(List<Order> records)
        {
            if (ExportProducts)
            {
                // Both queries are deferred LINQ. The while loop below re-runs them against the
                // cache on every pass, so ids shrink as products are added.
                var lineItems = records.SelectMany(o => o.LineItems).Where(l => l.ProductId.HasValue);
                var requestedProductIds = new HashSet<long>();
                var missingItemProductIds = lineItems.Where(l => !_shopifyProductsCache.ContainsKey(l.ProductId.Value) && !requestedProductIds.Contains(l.ProductId.Value)).Select(l => l.ProductId.Value).Distinct();
                if (missingItemProductIds.Count() > 0)
                {
                    while (missingItemProductIds.Count() > 0 && !Parent.Progress.Cancelled)
                    {
                        // Fetches at most PageSize products per request.
                        var currentIds = missingItemProductIds.Take(PageSize).ToList();
                        requestedProductIds.UnionWith(currentIds);
                        foreach (var product in Client.Products.GetProducts(ids: currentIds).Products)
                        {
                            if (product.Id.HasValue)
                            {
                                _shopifyProductsCache.Add(product.Id.Value, product);
                                if (product.Variants != null)
                                {
                                    foreach (var variant in product.Variants)
                                    {
                                        if (variant.Id.HasValue)
                                        {
                                            // Variants that arrive inside a product are cached
                                            // here. This lets ExportVariants in ProcessRecord skip
                                            // a separate variant request for them.
                                            _shopifyVariantsCache[variant.Id.Value] = variant;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // Line items whose product did not come back stay without a Product.
                foreach (var lineItem in lineItems)
                {
                    if (_shopifyProductsCache.ContainsKey(lineItem.ProductId.Value))
                    {
                        lineItem.Product = _shopifyProductsCache[lineItem.ProductId.Value];
                    }
                }
            }
        }

        protected override void ProcessRecord(Order record)
        {
            // Base processing runs before any extra data is attached.
            base.ProcessRecord(record);
            if (record.Id.HasValue)
            {
                if (ExportMetaData)
                {
                    record.MetaFields = Client.MetaFields.GetMetaFields("orders", record.Id.Value).MetaFields;
                }
                if (ExportCustomerMetaFields && record.Customer?.Id.HasValue == true)
                {
                    // Customer meta fields are fetched once per customer id per run. Repeat
                    // customers reuse the cached list.
                    if (!_shopifyCustomerMetafieldsCache.ContainsKey(record.Customer.Id.Value))
                    {
                        _shopifyCustomerMetafieldsCache[record.Customer.Id.Value] = Client.MetaFields.GetMetaFields("customers", record.Customer.Id.Value).MetaFields;
                    }
                    record.Customer.MetaFields = _shopifyCustomerMetafieldsCache[record.Customer.Id.Value];
                }
                // Product meta fields require ExportProducts. lineItem.Product is only set in
                // ProcessRecords when ExportProducts is on, and the filter below skips line items
                // without it.
                if (ExportProductMetaFields && ExportProducts && record.LineItems != null)
                {
                    foreach (var lineItem in record.LineItems.Where(l => l.Product != null && l.ProductId.HasValue))
                    {
                        if (!_shopifyProductMetafieldsCache.ContainsKey(lineItem.ProductId.Value))
                        {
                            _shopifyProductMetafieldsCache[lineItem.ProductId.Value] = Client.MetaFields.GetMetaFields("products", lineItem.ProductId.Value).MetaFields;
                        }
                        lineItem.Product.MetaFields = _shopifyProductMetafieldsCache[lineItem.ProductId.Value];
                    }
                }
                if (ExportFulfillmentOrders)
                {
                    record.FulfillmentOrders = Client.ShippingAndFulfillments.GetFulfillmentOrders(record.Id.Value).FulfillmentOrders;
                }
                if (ExportRisks)
                {
                    record.Risks = Client.Orders.GetRisks(record.Id.Value).Risks;
                }
                if (ExportTransactions)
                {
                    record.Transactions = Client.Orders.GetTransactions(record.Id.Value).Transactions;
                }
                // Only orders listing "shopify_payments" among their gateways trigger
                // balance-transaction paging.
                if (ExportShopifyPaymentsTransactions && record.PaymentGatewayNames != null && record.PaymentGatewayNames.Contains("shopify_payments"))
                {
                    // Tracks the oldest creation date among the Shopify Payments orders processed
                    // so far.
                    if (record.CreatedAt.HasValue && record.CreatedAt.Value < _earliestOrderDate)
                    {
                        _earliestOrderDate = record.CreatedAt.Value;
                    }
                    // Keeps paging while that oldest order date is not later than the oldest
                    // cached charge date, so charges reaching back to that order get loaded.
                    // Paging stops when there is no next link or the task is cancelled. The page
                    // cursor lives in fields, so later orders continue from where earlier ones
                    // stopped.
                    while (_moreShopifyPaymentsPages && _earliestOrderDate <= _earliestShopifyPaymentsDate && !Parent.Progress.Cancelled)
                    {
                        // The first request has no cursor. Later requests follow the saved
                        // next-page link.
                        var response = _nextShopifyPaymentsPage == null ? Client.ShopifyPayments.GetBalanceTransactions(null, null, null, null, null) : PaginationHelper.GetNextPage<BalanceTransaction, BalanceTransactionListResponse>(Client, _nextShopifyPaymentsPage);
                        // Read the Link header right after this request. It belongs to the last
                        // response the client received, so another call in between would replace
                        // it.
                        _nextShopifyPaymentsPage = Client.LastLinkHeader?.Next;
                        _moreShopifyPaymentsPages = _nextShopifyPaymentsPage != null;

                        // Only "charge" transactions are cached. Other types never reach
                        // record.ShopifyPayments.
                        foreach (var transaction in response.Transactions.Where(t => t.Type == "charge"))
                        {
                            if (transaction.SourceOrderId.HasValue)
                            {
                                // Keyed by source order id. A later charge for the same order
                                // replaces the earlier one, so each order gets at most one
                                // transaction.
                                _shopifyPaymentsCache[transaction.SourceOrderId.Value] = transaction;
                                // Moving this date earlier is what lets the loop condition become
                                // false and paging stop.
                                if (transaction.ProcessedAt.HasValue && transaction.ProcessedAt.Value < _earliestShopifyPaymentsDate)
                                {
                                    _earliestShopifyPaymentsDate = transaction.ProcessedAt.Value;
                                }
                            }
                        }
                    }
                    // Orders whose charge was not found in the fetched pages get no
                    // ShopifyPayments list.
                    if (_shopifyPaymentsCache.ContainsKey(record.Id.Value))
                    {
                        record.ShopifyPayments = new List<BalanceTransaction> { _shopifyPaymentsCache[record.Id.Value] };
                    }
                }
                if (ExportVariants)
                {
                    foreach (var lineItem in record.LineItems)
                    {
                        if (lineItem.VariantId.HasValue)
                        {
                            // Uses the variant cached from product data, or from an earlier order,
                            // before making a request.
                            if (_shopifyVariantsCache.ContainsKey(lineItem.VariantId.Value))
                            {
                                lineItem.Variant = _shopifyVariantsCache[lineItem.VariantId.Value];
                            }
                            else
                            {
                                var variant = Client.Products.GetVariant(lineItem.VariantId.Value).Variant;
                                lineItem.Variant = variant;
                                // Add cannot collide here because the key was checked as absent
                                // just above.
                                _shopifyVariantsCache.Add(lineItem.VariantId.Value, variant);
                            }
                            if (ExportVariantMetaFields)
                            {
                                // Variant meta fields are fetched once per variant id per run and
                                // shared by every line item with that variant.
                                if (!_shopifyVariantMetafieldsCache.ContainsKey(lineItem.VariantId.Value))
                                {
                                    _shopifyVariantMetafieldsCache[lineItem.VariantId.Value] = Client.MetaFields.GetMetaFields("variants", lineItem.VariantId.Value).MetaFields;
                                }
                                lineItem.Variant.MetaFields = _shopifyVariantMetafieldsCache[lineItem.VariantId.Value];
                            }
                        }
                    }
                }
            }
        }

        #region Caches

        private bool _moreShopifyPaymentsPages;
        private string _nextShopifyPaymentsPage;
        private DateTime _earliestOrderDate;
        private DateTime _earliestShopifyPaymentsDate;

        private Dictionary<long, BalanceTransaction> _shopifyPaymentsCache;
        private Dictionary<long, Product> _shopifyProductsCache;
        private Dictionary<long, Variant> _shopifyVariantsCache;
        private Dictionary<long, List<MetaField>> _shopifyCustomerMetafieldsCache;
        private Dictionary<long, List<MetaField>> _shopifyProductMetafieldsCache;
        private Dictionary<long, List<MetaField>> _shopifyVariantMetafieldsCache;

        #endregion

        #region Obsolete

        /// <summary>
        /// True to download all records, false to download only create/modified records
        /// </summary>
        /// <value>True to download all records, false to download only create/modified records</value>
        [Browsable(false)]
        public bool DownloadAll { get; set; }

        /// <summary>
        /// To be used when determining whether to download All, Modified or Created records.
        /// </summary>
        /// <value>To be used when determining whether to download All, Modified or Created records.</value>
        [Browsable(false)]
        public DateTime DownloadDate { get; set; }

        /// <summary>
        /// Settings saved before 2021.5.1 stored DownloadAll and DownloadDate instead of
        /// ExportSettings. Both are mapped into the new structure.
        /// </summary>
        public override void Upgrade(Version serializedVersion)
        {
            var changedVersion = new Version("2021.5.1");
            if (ShouldUpgrade(serializedVersion, changedVersion))
            {
                // DownloadAll true becomes an All export. Otherwise it becomes a Modified export
                // whose modified date is the old DownloadDate.
                ExportSettings = new ExportSettings { ExportType = DownloadAll ? Core.Objects.ExportTypeEnum.All : Core.Objects.ExportTypeEnum.Modified, DateTimeModified = DownloadDate };
            }
        }

        #endregion

        /// <summary>
        /// Member names must match the API's status values once lower-cased, because they are sent
        /// as query parameters.
        /// </summary>
        public enum FinancialStatusEnum { Any, Authorized, Paid, Partially_Paid, Partially_Refunded, Pending, Refunded, Unpaid, Voided }

        /// <summary>
        /// Member names are lower-cased and sent as the fulfillment status filter.
        /// </summary>
        public enum FulfillmentStatusEnum { Any, Partial, Shipped, Unfulfilled, Unshipped }

        /// <summary>
        /// Member names are lower-cased and sent as the order status filter. This is the only
        /// filter used when fetching by id.
        /// </summary>
        public enum OrderStatus { Any, Open, Closed, Cancelled }
    }
}
