/*
 * Exports ShipStation orders through a paginated export base, picking one way to select orders on
 * each GetPage call: explicit order IDs, order numbers, a custom date range, or the new, modified
 * or all export settings. Each page can then be enriched with fulfillments, shipments, store and
 * tag details. Initialise converts the saved created and modified dates with
 * DateHelper.LocalTimeToPst into working watermarks, and GetPage raises them past the newest dates
 * it sees. Deinitialise writes them back with PstToLocalTime only when the last result succeeded,
 * then clears the store and tag caches.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Editors;
using Quaberia.Core.Extensions;
using Quaberia.Core.Objects;
using Quaberia.SAAS.ShipStation.Client;
using Quaberia.SAAS.ShipStation.Helpers;
using Quaberia.SAAS.ShipStation.Model;
using Quaberia.SAAS.ShipStation.Objects;

namespace Quaberia.SAAS.ShipStation.Tasks
{
    /// <summary>
    /// Used for exporting and searching orders
    /// </summary>
    [Task("Export Orders", "Workflow")]
    [HelpLink("https://docs.workflow.example/workflow/documentation/shipstation/export-orders.html")]
    public class ExportOrders : BasePaginatedExportTask<Order>
    {
        /// <summary>
        /// Store list cache for ExportStore. It is fetched the first time a page has an order with
        /// a store ID, reused for later pages, and cleared in Deinitialise.
        /// </summary>
        private List<Store> _stores;

        /// <summary>
        /// Account tag cache for ExportTags. It is fetched the first time a page has an order with
        /// tag IDs, reused for later pages, and cleared in Deinitialise.
        /// </summary>
        private List<Tag> _tags;

        /// <summary>
        /// Working modified-date watermark in converted form. It is seeded in Initialise, raised by
        /// GetPage, and saved to ExportSettings only on success.
        /// </summary>
        private DateTime _workingModifiedDate;

        /// <summary>
        /// Working created-date watermark, with the same lifecycle as the modified one.
        /// </summary>
        private DateTime _workingCreatedDate;

        /// <summary>
        /// Determines the persistence of the records
        /// </summary>
        [Category("Export Settings")]
        [DisplayName("Records to Export")]
        [Description("Used to determine whether new, modified or all records will be exported.")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public ExportNewModifiedAllSettings ExportSettings { get; set; }

        /// <summary>
        /// Gets or sets the custom date range settings
        /// </summary>
        [Category("Export Settings")]
        [DisplayName("Custom Date Range")]
        [Description("Provide a custom date range to filter orders by. Overrides the 'Export Settings' if provided.")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public CustomDateRangeSettings CustomDateRangeSettings { get; set; }

        /// <summary>
        /// Determines which order IDs to export
        /// </summary>
        [Category("Export Settings")]
        [DisplayName("Order IDs")]
        [Description("Enter a list of order IDs (comma separated) to export data relating to specific orders. This will override the Export Settings and Custom Date Range.")]
        public QuaberiaObject OrderIds { get; set; }

        /// <summary>
        /// Determines which order numbers to export
        /// </summary>
        [Category("Export Settings")]
        [DisplayName("Order Numbers")]
        [Description("Enter a list of order numbers (comma separated) to export data relating to specific orders. This will override the Export Settings and Custom Date Range.")]
        public QuaberiaObject OrderNumbers { get; set; }

        /// <summary>
        /// Determines the statuses of the orders that should be exported
        /// </summary>
        [Category("Export Settings")]
        [DisplayName("Order Status")]
        [Description("Select an order status if you only want to return orders that are at a particular status.")]
        public OrderStatusEnum? OrderStatus { get; set; }

        /// <summary>
        /// Determines the store ID to return orders for
        /// </summary>
        [Category("Export Settings")]
        [DisplayName("Store ID")]
        [Description("Select a store ID if you only want to return orders from a particular store.")]
        [Editor(typeof(DynamicOptionTypeEditor<OptionProviders.StoreIdOptionProvider, ShipStationConnection>), typeof(System.Drawing.Design.UITypeEditor))]
        public QuaberiaObject StoreId { get; set; }

        /// <summary>
        /// Gets or sets a value determining whether to export fulfillments with the orders
        /// </summary>
        [Category("Export Settings")]
        [DisplayName("Export Fulfillments")]
        [Description("Set to true to include fulfillment information in the export.")]
        public bool ExportFulfillments { get; set; }

        /// <summary>
        /// Gets or sets a value determining whether to export shipments with the orders
        /// </summary>
        [Category("Export Settings")]
        [DisplayName("Export Shipments")]
        [Description("Set to true to include shipment information in the export.")]
        public bool ExportShipments { get; set; }

        /// <summary>
        /// Gets or sets a value determining whether to export stores with the orders
        /// </summary>
        [Category("Export Settings")]
        [DisplayName("Export Store")]
        [Description("Set to true to include the store information in the export.")]
        public bool ExportStore { get; set; }

        /// <summary>
        /// Gets or sets a value determining whether to export detailed tag information with the orders
        /// </summary>
        [Category("Export Settings")]
        [DisplayName("Export Tags")]
        [Description("Set to true to include detailed order tag information in the export.")]
        public bool ExportTags { get; set; }

        /// <summary>
        /// Initialises an instance of the <see cref="ExportOrders"/> class
        /// </summary>
        public ExportOrders()
            : base("orders")
        {
            Name = "Export Orders";

            ExportSettings = new ExportNewModifiedAllSettings();
            CustomDateRangeSettings = new CustomDateRangeSettings();
            // Every ListOrders call passes OrderStatus, so unless this is cleared, listings return
            // only awaiting_shipment orders. GetOrder, used for explicit IDs, does not take this
            // filter.
            OrderStatus = OrderStatusEnum.awaiting_shipment;
            OrderIds = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            OrderNumbers = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            StoreId = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            ExportFulfillments = false;
            ExportShipments = false;
            ExportStore = false;
            ExportTags = false;
        }

        /// <inheritdoc />
        protected override void Initialise()
        {
            // Watermarks start from the saved settings. A run that never calls GetPage writes back
            // these same values on success.
            _workingModifiedDate = DateHelper.LocalTimeToPst(ExportSettings.DateTimeModified);
            _workingCreatedDate = DateHelper.LocalTimeToPst(ExportSettings.DateTimeCreated);
        }

        /// <inheritdoc />
        protected override void Deinitialise()
        {
            // Watermarks are committed only on success, so a failed run starts again from the
            // previous saved dates.
            if (LastResult.Success())
            {
                ExportSettings.DateTimeModified = DateHelper.PstToLocalTime(_workingModifiedDate);
                ExportSettings.DateTimeCreated = DateHelper.PstToLocalTime(_workingCreatedDate);
            }

            // Caches are dropped so the next run fetches current store and tag lists.
            _stores = null;
            _tags = null;
        }

        /// <inheritdoc />
        internal override ApiPagedResponse<Order> GetPage(int page)
        {
            // The Store ID is parsed on every page, before the branch below. A non-integer value
            // throws even when Order IDs are given and the store filter is unused.
            int? parsedStoreId = null;
            if (StoreId.HasValue)
            {
                var value = (string)StoreId;

                if (int.TryParse(value, out int i))
                {
                    parsedStoreId = i;
                }
                else
                {
                    throw new Exception($"The value '{value}' for the Store ID setting is not a valid integer.");
                }
            }

            ApiPagedResponse<Order> res;
            // Order IDs take priority over order numbers, which take priority over the custom date
            // range, which takes priority over the export settings.
            if (OrderIds.HasValue)
            {
                // Explicit IDs are returned as one page of one, whatever page number was
                // requested.
                res = new OrderPagedResponse
                {
                    Page = 1,
                    Pages = 1
                };

                var ids = ParseListOfInts(OrderIds, "Order IDs");

                // A float counter keeps the progress division fractional. For example, after the
                // first of 3 IDs, (1/3)*100 gives 33. An empty list never enters the loop, so
                // nothing is divided by zero.
                var count = 0f;

                foreach (var orderId in ids)
                {
                    // Cancelling stops further GetOrder calls, but the orders already fetched are
                    // still returned.
                    if (Parent.Progress.Cancelled)
                    {
                        break;
                    }

                    res.Results.Add(Client.Orders.GetOrder(orderId));

                    count++;

                    Parent.Progress.Update((int)((count / ids.Count) * 100));
                }

                // Total counts the orders actually fetched, which is fewer than the IDs given if
                // the loop was cancelled.
                res.Total = res.Results.Count;
            }
            else if (OrderNumbers.HasValue)
            {
                // Every page for every order number is gathered here, so the page argument is
                // ignored. The status and store filters still apply.
                res = GetAllPagesForEachParameter<Order, string, OrderPagedResponse>((orderNo, pageNo) =>
                {
                    return Client.Orders.ListOrders(pageNo, PageSize, OrderStatus, parsedStoreId, orderNo);
                }, ParseListOfStrings(OrderNumbers));
            }
            else
            {
                // Setting DateField to None turns the custom range off and lets the export
                // settings apply.
                if (CustomDateRangeSettings.DateField != OrderDateFilteringEnum.None)
                {
                    var (start, end) = CustomDateRangeSettings.GetDateRange();

                    // Either bound may be null for an open-ended range, but not both.
                    if (start == null && end == null)
                    {
                        throw new NotSupportedException("At least one date must be provided when Custom Date Range filtering is enabled.");
                    }

                    // The chosen date field decides which start and end pair ListOrders receives.
                    switch (CustomDateRangeSettings.DateField)
                    {
                        case OrderDateFilteringEnum.CreatedDate:
                            {
                                res = Client.Orders.ListOrders(page, PageSize, OrderStatus, parsedStoreId, createDateStart: start, createDateEnd: end);
                                break;
                            }

                        case OrderDateFilteringEnum.ModifiedDate:
                            {
                                res = Client.Orders.ListOrders(page, PageSize, OrderStatus, parsedStoreId, modifyDateStart: start, modifyDateEnd: end);
                                break;
                            }

                        case OrderDateFilteringEnum.OrderDate:
                            {
                                res = Client.Orders.ListOrders(page, PageSize, OrderStatus, parsedStoreId, orderDateStart: start, orderDateEnd: end);
                                break;
                            }

                        case OrderDateFilteringEnum.PaymentDate:
                            {
                                res = Client.Orders.ListOrders(page, PageSize, OrderStatus, parsedStoreId, paymentDateStart: start, paymentDateEnd: end);
                                break;
                            }

                        default:
                            // Any DateField value without a case above fails instead of falling
                            // back to an unfiltered listing.
                            throw new NotImplementedException($"Filtering by {CustomDateRangeSettings.DateField} is not supported");
                    }
                }
                else if (ExportSettings.ExportType == ExportTypeEnum.Modified)
                {
                    // Each page reads the saved setting, not the working watermark, so every page
                    // of a run uses the same start date even as the watermark moves.
                    var dateModifiedPst = DateHelper.LocalTimeToPst(ExportSettings.DateTimeModified);
                    res = Client.Orders.ListOrders(page, PageSize, OrderStatus, parsedStoreId, modifyDateStart: dateModifiedPst);
                }
                else if (ExportSettings.ExportType == ExportTypeEnum.New)
                {
                    var dateCreatedPst = DateHelper.LocalTimeToPst(ExportSettings.DateTimeCreated);
                    res = Client.Orders.ListOrders(page, PageSize, OrderStatus, parsedStoreId, createDateStart: dateCreatedPst);
                }
                else
                {
                    // Export type All lists every order, subject only to the status and store
                    // filters.
                    res = Client.Orders.ListOrders(page, PageSize, OrderStatus, parsedStoreId);
                }
            }

            if (ExportFulfillments)
            {
                // Orders without an Id are skipped and keep their existing Fulfillments value.
                // Each remaining order costs at least one extra request set.
                foreach (var o in res.Results.Where(o => o.Id.HasValue))
                {
                    o.Fulfillments = GetAllPages<Fulfillment, FulfillmentPagedResponse>(p => Client.Fulfillments.ListFulfillments(p, PageSize, null, o.Id.Value), false).Results?.ToList();
                }
            }

            if (ExportShipments)
            {
                foreach (var o in res.Results.Where(o => o.Id.HasValue))
                {
                    // Shipments are fetched the same way as fulfillments: all pages for each order
                    // that has an Id.
                    o.Shipments = GetAllPages<Shipment, ShipmentPagedResponse>(p => Client.Shipments.ListShipments(p, PageSize, null, true, null, o.Id.Value), false).Results?.ToList();
                }
            }

            if (ExportStore)
            {
                if (_stores == null)
                {
                    // The store list is fetched only if this page has an order with a store ID.
                    // Otherwise the cache stays null and a later page may fetch it.
                    if (res.Results.Any(o => o.AdvancedOptions?.StoreId != null))
                    {
                        _stores = Client.Stores.ListStores();
                    }
                }

                foreach (var o in res.Results.Where(o => o.AdvancedOptions?.StoreId != null))
                {
                    // A store ID with no matching store leaves Store null.
                    o.Store = _stores.FirstOrDefault(s => s.Id == o.AdvancedOptions.StoreId);
                }
            }

            if (ExportTags)
            {
                if (_tags == null)
                {
                    if (res.Results.Any(o => o.TagIds != null && o.TagIds.Count > 0))
                    {
                        _tags = Client.Accounts.ListAccountTags();
                    }
                }

                foreach (var o in res.Results.Where(o => o.TagIds != null && o.TagIds.Count > 0))
                {
                    // Tags keeps the order and length of TagIds. An ID with no matching account
                    // tag yields a null entry.
                    o.Tags = o.TagIds.Select(id => _tags.FirstOrDefault(t => t.Id == id)).ToList();
                }
            }

            // Max over nullable dates skips nulls and returns null for an empty page or when no
            // order has a ModifyDate, which leaves the watermark unchanged. For example, a newest
            // ModifyDate of 10:00:00 sets the watermark to 10:00:01.
            var modified = res.Results.Max(o => o.ModifyDate);
            if (modified.HasValue && modified.Value > _workingModifiedDate)
            {
                // always ensure that the date has changed to reduce the posibility of missing orders
                _workingModifiedDate = modified.Value.AddSeconds(1);
            }

            // The created watermark is tracked in every selection mode, including explicit IDs and
            // Modified exports, so both saved dates move whenever newer orders appear.
            var created = res.Results.Max(o => o.CreateDate);
            if (created.HasValue && created.Value > _workingCreatedDate)
            {
                // always ensure that the date has changed to reduce the posibility of missing orders
                _workingCreatedDate = created.Value.AddSeconds(1);
            }

            return res;
        }
    }
}
