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
using Quaberia.SAAS.ShipStation.OptionProviders;

namespace Quaberia.SAAS.ShipStation.Tasks
{
    /// <summary>
    /// Quaberia task to export shipments.
    /// </summary>
    [Task("Export Shipments", TaskGroupNames.Workflow)]
    [HelpLink("https://docs.connector.example/workflow/documentation/shipstation/export-shipments.html")]
    public class ExportShipments : BasePaginatedExportTask<Shipment>
    {
        /// <summary>
        /// A working variable that tracks the highest created date so far for paginated queries.
        /// </summary>
        private DateTime _workingCreatedDate;

        /// <summary>
        /// Stores a cache of stores used when exporting data about shipments, which relates to
        /// the store they were created within. This is cached to avoid frequent calls to the web service.
        /// </summary>
        private List<Store> _stores;

        /// <summary>
        /// Gets or sets export settings.
        /// </summary>
        [Category(ConnectorConstants.ExportSettings)]
        [DisplayName("Records to Export")]
        [Description("Used to determine whether new, modified or all records will be exported.")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public ExportNewAllSettings ExportSettings { get; set; }

        /// <summary>
        /// Gets or sets a comma-separated list of order IDs.
        /// </summary>
        [Category(ConnectorConstants.ExportSettings)]
        [DisplayName("Order IDs")]
        [Description("Enter a list of order IDs (comma separated) to export data relating to specific orders. " +
            "This will override the Export Settings and Custom Date Range.")]
        public QuaberiaObject OrderIds { get; set; }

        /// <summary>
        /// Gets or sets a comma-separated list of order numbers.
        /// </summary>
        [Category(ConnectorConstants.ExportSettings)]
        [DisplayName("Order Numbers")]
        [Description("Enter a list of order numbers (comma separated) to export data relating to specific orders. " +
            "This will override the Export Settings and Custom Date Range.")]
        public QuaberiaObject OrderNumbers { get; set; }
        
        /// <summary>
        /// Gets or sets a value indicating whether shipment items should be included in the export.
        /// </summary>
        [Category(ConnectorConstants.ExportSettings)]
        [DisplayName("Export Shipment Items")]
        [Description("Set to true to include shipment items in the export.")]
        public bool ExportShipmentItems { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the order should be included in the export.
        /// </summary>
        [Category(ConnectorConstants.ExportSettings)]
        [DisplayName("Export Order")]
        [Description("Set to true to include the order in the export.")]
        public bool ExportShipmentOrder { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the store should be included in the export.
        /// </summary>
        [Category(ConnectorConstants.ExportSettings)]
        [DisplayName("Export Store")]
        [Description("Set to true to include the store information in the export.")]
        public bool ExportShipmentStore { get; set; }

        /// <summary>
        /// Gets or sets the store id to filter on.
        /// </summary>
        [Category(ConnectorConstants.ExportSettings)]
        [DisplayName("Store ID")]
        [Description("Select a store ID if you only want to return orders from a particular store.")]
        [Editor(typeof(DynamicOptionTypeEditor<StoreIdOptionProvider, ShipStationConnection>), typeof(System.Drawing.Design.UITypeEditor))]
        public QuaberiaObject StoreId { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ExportShipments" /> class.
        /// </summary>
        public ExportShipments() : base("shipments")
        {
            // Items are exported by default; order and store lookups are off because each one adds
            // web-service calls per shipment.
            Name = "Export Shipments";

            ExportSettings = new ExportNewAllSettings();
            OrderIds = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            OrderNumbers = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            ExportShipmentItems = true;
            ExportShipmentOrder = false;
            ExportShipmentStore = false;
            StoreId = new QuaberiaObject(QuaberiaObjectType.StaticValue);
        }

        /// <inheritdoc/>
        protected override void Initialise()
        {
            // Shipment CreateDate values are compared with this working date, so it is held in the
            // same zone through LocalTimeToPst and converted back when it is saved.
            _workingCreatedDate = DateHelper.LocalTimeToPst(ExportSettings.DateTimeCreated);
        }

        /// <inheritdoc/>
        protected override void Deinitialise()
        {
            // Only save the updated date back to Quaberia if the task has succeeded
            if (LastResult.Success())
            {
                // A failed run leaves the saved date alone, so the next run re-reads the same
                // window instead of skipping records.
                ExportSettings.DateTimeCreated = DateHelper.PstToLocalTime(_workingCreatedDate);
            }

            // Dropping the cache makes the next run read the store list again, so store changes
            // made between runs are picked up.
            _stores = null;
        }
        
        /// <inheritdoc/>
        internal override ApiPagedResponse<Shipment> GetPage(int page)
        {
            ShipmentPagedResponse pagedResponse = null;

            int? storeId = null;
            // An empty Store ID means no store filter. A non-numeric value stops the task rather
            // than silently exporting every store.
            if (StoreId.HasValue)
            {
                // Parse the store id
                string storeIdString = (string)StoreId;

                int storeIdInt;
                if (int.TryParse(storeIdString, out storeIdInt))
                {
                    storeId = storeIdInt;
                }
                else
                {
                    throw new Exception($"The value '{storeIdString}' for the Store ID setting is not a valid integer.");
                }
            }

            // OrderIds takes precedence over OrderNumbers, and both take precedence over
            // ExportSettings, so only one filter path is ever used.
            if (OrderIds.HasValue)
            {
                pagedResponse = GetAllPagesForEachParameter<Shipment, int, ShipmentPagedResponse>(
                    (orderId, pageNo) => Client.Shipments.ListShipments(pageNo, pageSize: PageSize, storeId: storeId, includeShipmentItems: ExportShipmentItems, orderId: orderId),
                    ParseListOfInts(OrderIds, "Order IDs"));
            }
            else if (OrderNumbers.HasValue)
            {
                pagedResponse = GetAllPagesForEachParameter<Shipment, string, ShipmentPagedResponse>(
                    (orderNo, pageNo) => Client.Shipments.ListShipments(pageNo, pageSize: PageSize, storeId: storeId, includeShipmentItems: ExportShipmentItems, orderNumber: orderNo),
                    ParseListOfStrings(OrderNumbers));
            }
            else if (ExportSettings.ExportType == ExportNewAllEnum.New)
            {
                // Every page is queried from the saved start date, not from _workingCreatedDate,
                // so the filter stays the same across all pages of one run while the working date
                // moves ahead.
                var workingCreatedDate = DateHelper.LocalTimeToPst(ExportSettings.DateTimeCreated);
                pagedResponse = Client.Shipments.ListShipments(page, PageSize, storeId, createDateStart: workingCreatedDate, includeShipmentItems: ExportShipmentItems);
            }
            else
            {
                // Export all
                pagedResponse = Client.Shipments.ListShipments(page, PageSize, storeId, includeShipmentItems: ExportShipmentItems);
            }

            // Load the order and/or store details if required
            if (ExportShipmentOrder || ExportShipmentStore)
            {
                // Shipments without an order id get neither an order nor a store attached.
                foreach (var shipment in pagedResponse.Results.Where(s => s.OrderId.HasValue))
                {
                    if (ExportShipmentOrder)
                    {
                        if (shipment.OrderId.HasValue)
                        {
                            // This is one GetOrder call per shipment, so enabling Export Order
                            // multiplies web-service calls by the page size.
                            shipment.Order = Client.Orders.GetOrder(shipment.OrderId.Value);
                        }
                        else
                        {
                            _log.Warning(string.Format("There was an error retrieving the order for shipment {0}. The shipment does not have a order id.", shipment.Id));
                        }
                    }

                    if (ExportShipmentStore)
                    {
                        if (shipment.AdvancedOptions.StoreId.HasValue)
                        {
                            // Cache the lookup of stores
                            if (_stores == null)
                            {
                                // The store list is fetched at most once per run and then reused
                                // for every page.
                                _stores = Client.Stores.ListStores();
                            }

                            // Store stays null when the shipment's store id is not in the fetched
                            // list.
                            shipment.Store = _stores.FirstOrDefault(s => s.Id == shipment.AdvancedOptions.StoreId);
                        }
                        else
                        {
                            _log.Warning(string.Format("There was an error retrieving the store for shipment {0}. The shipment does not have a store id.", shipment.Id));
                        }
                    }
                }
            }

            // Calculate and set the next from date (increment and add 1 second to avoid getting the same records during the next export)
            var lastModifiedDate = pagedResponse.Results.Max(o => o.CreateDate);
            // Max over nullable dates returns null for an empty page, which leaves the working
            // date unchanged. The date also advances in OrderIds, OrderNumbers and All modes.
            if (lastModifiedDate.HasValue && lastModifiedDate > _workingCreatedDate)
            {
                // For example, a latest CreateDate of 10:15:30 gives a next start of 10:15:31, so
                // that shipment is not exported again.
                _workingCreatedDate = lastModifiedDate.Value.AddSeconds(1);
            }

            return pagedResponse;
        }
    }
}
