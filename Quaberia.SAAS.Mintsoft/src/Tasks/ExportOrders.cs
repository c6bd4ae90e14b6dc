/*
 * Exports orders from Mintsoft's order list, always including their item lines. Channel, client,
 * courier service, status, warehouse and tag settings become query filters when they are set. The
 * export type picks the date filter: New asks for orders since DateCreated, and Modified, the
 * default, asks for orders updated since DateModified. While records are processed, two working
 * dates track the newest order date and the newest update time, each plus one second. After the
 * run both settings move forward to them, so a following run of the same instance picks up only
 * later orders.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Globalization;
using RestSharp;
using Quaberia.SAAS.Mintsoft.DynamicOptionProviders;
using Quaberia.Core.Attributes;
using Quaberia.Core.Editors;
using Quaberia.Core.Objects;
using Quaberia.SAAS.Mintsoft.Enums;
using Model = Quaberia.SAAS.Mintsoft.Model;

namespace Quaberia.SAAS.Mintsoft.Tasks
{
    [Task("Export Orders", "Workflow")]
    [HelpLink("Export Orders")]
    public class
        ExportOrders : BaseMintsoftExportTask<Model.Order>
    {
        /// <summary>
        /// Holds the running maximum of order date plus one second during one run, seeded from
        /// DateCreated.
        /// </summary>
        private DateTime _workingDateCreated;
        /// <summary>
        /// Works like the created value but for the last-updated time, seeded from DateModified.
        /// </summary>
        private DateTime _workingDateModified;

        public ExportOrders()
        {
            Name = "Export Orders";
        }

        [Category("Mintsoft Settings")]
        [DisplayName("Include Tags")]
        [Description("Set to true to include tag information.")]
        public bool IncludeTags { get; set; }

        protected override string Resource => "/api/Order/List";

        [Category("Mintsoft Settings")]
        [DisplayName("Channel")]
        [Description(
            "Optionally filter the result data by channel.")]
        [Editor(typeof(DynamicOptionTypeEditor<ChannelDynamicOptionProvider, MintsoftConnection>), typeof(UITypeEditor))]
        public QuaberiaObject ChannelID { get; set; } =
            new QuaberiaObject(QuaberiaObjectType.StaticValue);

        [Category("Mintsoft Settings")]
        [DisplayName("Client")]
        [Description(
            "Optionally filter the result data by client.")]
        [Editor(typeof(DynamicOptionTypeEditor<ClientDynamicOptionProvider, MintsoftConnection>), typeof(UITypeEditor))]
        public QuaberiaObject ClientID { get; set; } =
            new QuaberiaObject(QuaberiaObjectType.StaticValue);

        [Category("Mintsoft Settings")]
        [DisplayName("Courier Service")]
        [Description(
            "Optionally filter the result data by courier.")]
        [Editor(typeof(DynamicOptionTypeEditor<CourierServiceDynamicOptionProvider, MintsoftConnection>), typeof(UITypeEditor))]
        public QuaberiaObject CourierServiceID { get; set; } =
            new QuaberiaObject(QuaberiaObjectType.StaticValue);

        /// <summary>
        /// Defaults to one day before the task object was created. After a run it holds one second
        /// past the newest order date seen, if that is later.
        /// </summary>
        [Category("Mintsoft Settings")]
        [DisplayName("Date Created")]
        [Description(
            "Export records created on or after the given date.")]
        public DateTime DateCreated { get; set; } = DateTime.Now.AddDays(-1);

        /// <summary>
        /// This is only sent when the export type is Modified, but it is advanced after every run
        /// that processes orders with an update time.
        /// </summary>
        [Category("Mintsoft Settings")]
        [DisplayName("Date Modified")]
        [Description("Export records created or modified on or after the given date.")]
        public DateTime DateModified { get; set; } = DateTime.Now.AddDays(-1);

        [Category("Mintsoft Settings")]
        [DisplayName("Export Type")]
        [Description(
            "Select the type of export you wish to execute.")]
        public OrdersExportType OrderExportType { get; set; }
            = OrdersExportType.Modified;

        [Category("Mintsoft Settings")]
        [DisplayName("Status")]
        [Description(
            "Optionally filter the result data by status.")]
        [Editor(typeof(DynamicOptionTypeEditor<OrderStatusDynamicOptionProvider, MintsoftConnection>), typeof(UITypeEditor))]
        public QuaberiaObject OrderStatusID { get; set; } =
            new QuaberiaObject(QuaberiaObjectType.StaticValue);

        [Category("Mintsoft Settings")]
        [DisplayName("Warehouse")]
        [Description(
            "Optionally filter the result data by warehouse.")]
        [Editor(typeof(DynamicOptionTypeEditor<WarehouseDynamicOptionProvider, MintsoftConnection>), typeof(UITypeEditor))]
        public QuaberiaObject WarehouseID { get; set; } =
            new QuaberiaObject(QuaberiaObjectType.StaticValue);

        protected override void AssignCustomQueryParameters(
            RestRequest request)
        {
            // New filters on creation date and Modified on last update. Any other type sends
            // no date filter.
            if (OrderExportType == OrdersExportType.New)
            {
                // Dates are sent in invariant culture with second precision, so fractions of a
                // second are dropped and the format does not change with the machine's locale.
                request.AddQueryParameter(
                    "SinceDate",
                    DateCreated.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture));
            }
            else if (OrderExportType == OrdersExportType.Modified)
            {
                request.AddQueryParameter(
                    "SinceLastUpdated",
                    DateModified.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture));
            }

            request.AddQueryParameter("IncludeOrderItems", "true");

            if (ChannelID.HasValue)
            {
                request.AddQueryParameter("ChannelId", (string)ChannelID);
            }

            if (ClientID.HasValue)
            {
                request.AddQueryParameter("ClientId", (string)ClientID);
            }

            if (CourierServiceID.HasValue)
            {
                request.AddQueryParameter("CourierServiceId", (string)CourierServiceID);
            }

            // This is only added when true. The bool's ToString gives "True", which is lowered to
            // "true" to match the form used for IncludeOrderItems.
            if (IncludeTags)
            {
                request.AddQueryParameter(
                    "IncludeTags",
                    IncludeTags.ToString().ToLower());
            }

            if (OrderStatusID.HasValue)
            {
                request.AddQueryParameter("OrderStatusId", (string)OrderStatusID);
            }

            if (WarehouseID.HasValue)
            {
                request.AddQueryParameter("WarehouseId", (string)WarehouseID);
            }
        }

        protected override string GetFriendlyIdentifier(Model.Order record)
        {
            // When the order number is empty, the base task's GetIdentifier uses the record ID
            // instead.
            return record.OrderNumber;
        }

        /// <summary>
        /// We want to keep track of the last few orders that are created
        /// so that each new process can use that information.
        /// </summary>
        /// <param name="record">The order being exported.</param>
        protected override void ProcessRecord(Model.Order record)
        {
            base.ProcessRecord(record);

            if (record.OrderDate.HasValue)
            {
                DateTime dateCreated = record.OrderDate.Value;

                // For example, an order at 14:20:05 raises a working date of 14:20:00 to 14:20:06,
                // and a later order at 14:19:59 leaves it alone. The extra second keeps the newest
                // order out of the next "on or after" request.
                if (_workingDateCreated < dateCreated.AddSeconds(1))
                {
                    _workingDateCreated =
                        dateCreated.AddSeconds(1);
                }
            }

            if (record.LastUpdated.HasValue)
            {
                DateTime dateModified = record.LastUpdated.Value;

                // This is tracked regardless of the export type, so both settings can move in one
                // run.
                if (_workingDateModified < dateModified.AddSeconds(1))
                {
                    _workingDateModified =
                        dateModified.AddSeconds(1);
                }
            }
        }

        protected override QuaberiaObject RunMintsoftInternal()
        {

            // Both working dates are reset from the settings at each run, so values from an
            // earlier run never carry over.
            _workingDateCreated = DateCreated;
            _workingDateModified = DateModified;

            QuaberiaObject output = base.RunMintsoftInternal();

            // The settings only move forward, and they stay unchanged when no dated orders are
            // returned.
            if (_workingDateCreated > DateCreated)
            {
                DateCreated = _workingDateCreated;
            }

            if (_workingDateModified > DateModified)
            {
                DateModified = _workingDateModified;
            }

            return output;
        }
    }
}
