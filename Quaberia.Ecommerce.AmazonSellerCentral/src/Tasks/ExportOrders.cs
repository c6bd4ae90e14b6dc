/*
 * Exports orders region by region in one of three modes: a fixed sandbox query, a search for a
 * configured list of order IDs, or a query for orders created or updated after saved per-region
 * dates. Initialise builds the working state, and GetNextPage and MorePages page through a region,
 * with RegionChanged resetting paging between regions. ProcessRecord adds items and optional
 * financial events to each order and advances working copies of the dates. Deinitialise saves
 * those dates and reports IDs never found. The pending ID list is shared across regions, so an
 * order found in one region is not searched for in later ones.
 */
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.AmazonSellerCentral.Api;
using Quaberia.Ecommerce.AmazonSellerCentral.Extensions;
using Quaberia.Ecommerce.AmazonSellerCentral.Model.Orders;
using Quaberia.Ecommerce.AmazonSellerCentral.Objects;
using Quaberia.Ecommerce.AmazonSpApi.Extensions;
using Quaberia.Ecommerce.AmazonSpApi.Model.Tokens_2021_03_01;
using Quaberia.Ecommerce.AmazonSpApi.Objects;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;

namespace Quaberia.Ecommerce.AmazonSellerCentral.Tasks
{
    [HelpLink("amazon-seller-central/export-orders.html")]
    [Serializable]
    [Task("Export Orders", "Workflow")]
    public class ExportOrders : BaseExportTask<Order>
    {
        /// <summary>
        /// Continuation token from the last orders page; null or empty means the current region's
        /// query has no more pages.
        /// </summary>
        private string _nextToken;
        /// <summary>
        /// Order IDs not yet found in any region; null when no IDs are configured, which selects
        /// the filtered-query mode.
        /// </summary>
        private List<string> _pendingOrderIds;
        /// <summary>
        /// Count of IDs at the front of _pendingOrderIds already searched in the current region
        /// without being found.
        /// </summary>
        private int _pendingOrderIdIndex;
        private int _ordersProcessed;
        /// <summary>
        /// The starting number of IDs, kept because _pendingOrderIds shrinks as orders are found;
        /// used as the progress denominator.
        /// </summary>
        private int _orderIdCount;
        /// <summary>
        /// UTC working copies of the saved dates, advanced in ProcessRecord and written back to
        /// ExportSettings only on success.
        /// </summary>
        private ExportDateSettings _workingCreatedDates;
        private ExportDateSettings _workingModifiedDates;

        #region Task settings

        [Category("Export Settings")]
        [DisplayName("Export Financial Events")]
        [Description("Set to true to export the financial events associated with each order, for example commission and refunds.")]
        public bool ExportFinancialEvents { get; set; }

        [Category("Export Settings")]
        [DisplayName("Records to Export")]
        [Description("Used to determine whether new or modified records will be exported.")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public ExportSettings ExportSettings { get; set; }

        [Category("Export Settings")]
        [DisplayName("Fulfillment Channel")]
        [Description("Choose the fulfillment channel to download orders from.")]
        public FulfillmentChannelEnum FulfillmentChannel { get; set; }

        [Category("Export Settings")]
        [DisplayName("Order IDs")]
        [Description("Optionally provide a specific order ID or list of order IDs to export.")]
        public QuaberiaObject OrderIds { get; set; }

        [Category("Export Settings")]
        [DisplayName("Order Status")]
        [Description("Choose the stage at which you want to download orders.")]
        public OrderStatusEnum OrderStatus { get; set; }

        [Category("Export Settings")]
        [DisplayName("Start Date")]
        [Description("The initial start date for the export. No orders created before this will be exported, even if they are modified.")]
        public DateTime? StartDate { get; set; }

        #endregion

        public ExportOrders() : base("orders")
        {
            this.Name = "Export Orders";

            this.ExportFinancialEvents = false;
            this.ExportSettings = new ExportSettings();
            this.ExportSettings.ExportType = NewModifiedEnum.Modified;
            this.FulfillmentChannel = FulfillmentChannelEnum.All;
            this.OrderIds = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            this.OrderStatus = OrderStatusEnum.Shipped;
            this.StartDate = null;
        }

        protected override void Initialise()
        {
            _nextToken = null;
            _pendingOrderIdIndex = 0;
            _ordersProcessed = 0;

            // The copies are converted to UTC here and back to local time in Deinitialise, so the
            // saved settings stay in local time.
            _workingModifiedDates = ExportSettings.ModifiedDates.ToUtc();
            _workingCreatedDates = ExportSettings.CreatedDates.ToUtc();

            if (OrderIds.HasValue)
            {
                _pendingOrderIds = ToAmazonOrderIdList(OrderIds);
                _orderIdCount = _pendingOrderIds.Count;
            }
            else
            {
                _pendingOrderIds = null;
                _orderIdCount = 0;
            }
        }

        /// <summary>
        /// Declares the two GET order paths this task reads, each with the restricted data elements
        /// it asks for.
        /// </summary>
        protected override List<RestrictedResource> GetRestrictedResources()
        {
            return new List<RestrictedResource>()
            {
                new RestrictedResource()
                {
                    Method = RestrictedResource.MethodEnum.GET,
                    Path = "/orders/v0/orders",
                    DataElements = new List<string>()
                    {
                        "buyerInfo",
                        "shippingAddress"
                    }
                },
                new RestrictedResource()
                {
                    Method = RestrictedResource.MethodEnum.GET,
                    Path = "/orders/v0/orders/{orderId}/orderItems",
                    DataElements = new List<string>()
                    {
                        "buyerInfo"
                    }
                }
            };
        }

        /// <summary>
        /// Paging is reset for the next region but _pendingOrderIds is kept, so IDs found earlier
        /// are skipped and the rest are searched again from the front of the list.
        /// </summary>
        protected override void RegionChanged()
        {
            _nextToken = null;
            _pendingOrderIdIndex = 0;
        }

        protected override IEnumerable<Order> GetNextPage(RegionEnum region)
        {
            AmazonSpApi.Model.ApiResponse<OrdersList> response;

            // Sandbox mode sends fixed values instead of the task settings and pages only by
            // _nextToken.
            if (Connection.UseSandbox)
            {
                response = Client.Orders.GetOrders(
                    marketplaceIds: new List<string>() { "ATVPDKIKX0DER" },
                    createdAfter: "TEST_CASE_200_NEXT_TOKEN",
                    nextToken: _nextToken);
                _nextToken = response.Payload?.NextToken;
            }
            else if (_pendingOrderIds != null)
            {
                // Once every ID has been found, the region is skipped without a call; null means
                // no records for this region.
                if (_pendingOrderIds.Count == 0)
                {
                    this.Parent.Log.Debug($"Skipping the {region} region, all order IDs have been found in other regions", LogLevelEnum.Task);
                    return null;
                }

                // IDs are sent in batches of at most 50, starting after those this region has
                // already searched.
                var batch = _pendingOrderIds.Skip(_pendingOrderIdIndex).Take(50).ToList();
                response = Client.Orders.GetOrders(
                    marketplaceIds: Marketplaces.GetEnabledMarketplaceIds(region),
                    amazonOrderIds: batch);
                // Advancing the index by the batch size and then stepping it back once per found
                // ID leaves it counting only unfound IDs. With 120 IDs, the first batch takes 0 to
                // 49 and sets the index to 50. If 30 of them come back, they are removed and the
                // index falls to 20, which is the still-missing IDs now at the front. The next
                // batch therefore starts at the first unsearched ID.
                _pendingOrderIdIndex += batch.Count;

                if (response.Payload?.Orders != null)
                {
                    foreach (var amazonOrderId in response.Payload.Orders.Select(o => o.AmazonOrderId))
                    {
                        _pendingOrderIds.Remove(amazonOrderId);
                        _pendingOrderIdIndex--;
                    }
                }
            }
            else
            {
                // The saved ExportSettings dates are used, not the working copies, so the lower
                // bound stays fixed for every page of a run while ProcessRecord advances the
                // working dates. Only the date matching ExportType is sent. A status of All sends
                // no status filter. FBA maps to AFN, SellerFulfilled maps to MFN, and any other
                // channel sends no channel filter.
                response = Client.Orders.GetOrders(
                    marketplaceIds: Marketplaces.GetEnabledMarketplaceIds(region),
                    createdAfter: this.ExportSettings.ExportType == NewModifiedEnum.New ? ExportSettings.CreatedDates.GetDate(region).ToAmazonFormat() : null,
                    lastUpdatedAfter: this.ExportSettings.ExportType == NewModifiedEnum.Modified ? ExportSettings.ModifiedDates.GetDate(region).ToAmazonFormat() : null,
                    orderStatuses: this.OrderStatus == OrderStatusEnum.All ? null : new List<string>() { this.OrderStatus.ToString() },
                    fulfillmentChannels: this.FulfillmentChannel == FulfillmentChannelEnum.FBA ? new List<string>() { "AFN" } : this.FulfillmentChannel == FulfillmentChannelEnum.SellerFulfilled ? new List<string>() { "MFN" } : null,
                    nextToken: _nextToken);
                _nextToken = response.Payload?.NextToken;
            }

            // Orders bought before StartDate are each logged and then dropped from the page;
            // orders with no PurchaseDate are kept.
            if (this.StartDate.HasValue)
            {
                if (response.Payload?.Orders != null)
                {
                    var workingStartDate = StartDate.Value.ToUniversalTime();

                    foreach (var order in response.Payload.Orders.Where(o => o.PurchaseDate.HasValue && o.PurchaseDate.Value < workingStartDate))
                    {
                        this.Parent.Log.Warning("Skipping order " + order.AmazonOrderId + ", it was created before the Start Date specified in the task settings");
                    }

                    response.Payload.Orders.RemoveAll(o => o.PurchaseDate.HasValue && o.PurchaseDate.Value < workingStartDate);
                }
            }

            return response.Payload?.Orders;
        }

        /// <summary>
        /// More pages remain while the last response gave a token, or, in ID mode, while pending
        /// IDs lie past the searched index.
        /// </summary>
        protected override bool MorePages()
        {
            return !string.IsNullOrEmpty(_nextToken) || (_pendingOrderIds != null && _pendingOrderIds.Count > _pendingOrderIdIndex);
        }

        protected override void ProcessRecord(Order record, RegionEnum region)
        {
            // In sandbox mode, items and events are fetched for fixed test IDs instead of the
            // record's own ID.
            var orderId = Connection.UseSandbox ? "TEST_CASE_200" : record.AmazonOrderId;
            var itemsResponse = Client.Orders.GetOrderItems(orderId);
            record.OrderItems = itemsResponse.Payload.OrderItems;

            while (!string.IsNullOrEmpty(itemsResponse.Payload?.NextToken))
            {
                itemsResponse = Client.Orders.GetOrderItems(orderId, nextToken: itemsResponse.Payload.NextToken);
                record.OrderItems.AddRange(itemsResponse.Payload?.OrderItems);
            }

            // Sandbox event requests use a page size of 10 and stop after the first page. Real
            // requests follow NextToken and append every page.
            if (this.ExportFinancialEvents)
            {
                AmazonSpApi.Model.ApiResponse<Model.Finances.ListFinancialEventsPayload> response;
                if (Connection.UseSandbox)
                {
                    response = Client.Finances.ListFinancialEventsByOrderId(orderId: "485-734-5434857", maxResultsPerPage: 10);
                }
                else
                {
                    response = Client.Finances.ListFinancialEventsByOrderId(orderId: record.AmazonOrderId);
                }
           
                record.FinancialEvents = response.Payload.FinancialEvents;

                while (!string.IsNullOrEmpty(response.Payload?.NextToken) && !Connection.UseSandbox)
                {
                    response = Client.Finances.ListFinancialEventsByOrderId(orderId, nextToken: response.Payload.NextToken);
                    record.FinancialEvents.AddRange(response.Payload?.FinancialEvents);
                }
            }

            // Working dates move to one second past the newest timestamp seen, so the next run's
            // query starts just after it. For example, an order updated at 10:00:00 against a
            // working date of 09:00:00 sets it to 10:00:01. A null timestamp compares false and
            // leaves the date unchanged.
            if (record.LastUpdateDate > _workingModifiedDates.GetDate(region))
            {
                _workingModifiedDates.SetDate(region, record.LastUpdateDate.Value.AddSeconds(1));
            }

            if (record.PurchaseDate > _workingCreatedDates.GetDate(region))
            {
                _workingCreatedDates.SetDate(region, record.PurchaseDate.Value.AddSeconds(1));
            }

            _ordersProcessed++;

            // Progress is reported only in ID mode, as the share of configured IDs processed: 30
            // of 120 gives 25. The bound check keeps it from passing 100 when more orders than IDs
            // arrive.
            if (_pendingOrderIds != null && _ordersProcessed <= _orderIdCount)
            {
                this.Parent.Progress.Update((int)((double)_ordersProcessed / _orderIdCount * 100));
            }
        }

        protected override void Deinitialise()
        {
            // Dates are saved only on success, so after a failed run the next run starts from the
            // previous dates again.
            if (this.LastResult.Success())
            {
                this.ExportSettings.ModifiedDates = _workingModifiedDates.ToLocalTime();
                this.ExportSettings.CreatedDates = _workingCreatedDates.ToLocalTime();

                if (_pendingOrderIds != null && _pendingOrderIds.Count > 0)
                {
                    // Each ID still pending after all regions is logged as an error, and InCount
                    // is recomputed so it equals outputs plus errors.
                    foreach (var id in _pendingOrderIds)
                    {
                        this.Parent.Log.Error("The order ID " + id + " was not found");
                        this.ErrorCount++;
                        this.InCount = this.OutCount + this.ErrorCount;
                    }
                }
            }

            // This state is cleared whether or not the run succeeded.
            _nextToken = null;
            _pendingOrderIdIndex = 0;
            _pendingOrderIds = null;
        }
    }
}
