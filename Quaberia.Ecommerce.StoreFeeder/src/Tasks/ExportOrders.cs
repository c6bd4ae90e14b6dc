/*
 * Paginated export of orders from the "orders" resource. Each optional filter setting becomes a
 * query parameter only when it has a value, while the Downloaded flag is always sent. Order Number
 * gives the record identifier, the order Date gives the creation time, and StatusModifiedDate
 * gives the modification time.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;

using Quaberia.Core.Objects;
using Quaberia.Core.Attributes;
using Quaberia.Core.Editors;
using Quaberia.Ecommerce.StoreFeeder.OptionProviders;
using Quaberia.Ecommerce.StoreFeeder.API.Model.Orders;


namespace Quaberia.Ecommerce.StoreFeeder.Tasks
{
    [HelpLink("storefeeder/export-orders.html")]
    [Task("Export Orders", "Workflow")]
    public class ExportOrders : BaseStoreFeederPaginatedExportTask<OrdersResponse, Order>
    {
        /// <summary>
        /// Always included in the query, as "true" or "false", so leaving it unset still sends
        /// Downloaded=false.
        /// </summary>
        [Category("StoreFeeder Settings")]
        [DisplayName("Downloaded")]
        [Description("Optional. You can set this to true to only return orders that have been marked as downloaded in StoreFeeder.")]
        public bool Downloaded { get; set; }

        /// <summary>
        /// Starts as an empty static value, so the filter is off until a value is chosen.
        /// </summary>
        [Category("StoreFeeder Settings")]
        [DisplayName("Channel")]
        [Description("Optional. You can set this to only return orders from the given channel.")]
        [Editor(typeof(DynamicOptionTypeEditor<ChannelsOptionProvider, Model.StoreFeederConnection>), typeof(UITypeEditor))]
        public QuaberiaObject Channel { get; set; } = new QuaberiaObject(QuaberiaObjectType.StaticValue);

        /// <summary>
        /// Optional channel order reference used to fetch a single order.
        /// </summary>
        [Category("StoreFeeder Settings")]
        [DisplayName("Order #")]
        [Description("Optional. You can provide the channel's order reference to return a single order.")]
        public QuaberiaObject OrderReference { get; set; } = new QuaberiaObject(QuaberiaObjectType.StaticValue);

        [Category("StoreFeeder Settings")]
        [DisplayName("Shipping Method")]
        [Description("Optional. You can set this to one of the values provided to only return orders with the given shipping method in StoreFeeder.")]
        [Editor(typeof(DynamicOptionTypeEditor<ShippingMethodsOptionProvider, Model.StoreFeederConnection>), typeof(UITypeEditor))]
        public QuaberiaObject ShippingMethod { get; set; } = new QuaberiaObject(QuaberiaObjectType.StaticValue);

        [Category("StoreFeeder Settings")]
        [DisplayName("Status")]
        [Description("Optional. You can set this to one of the options provided to only return orders matching the given status in StoreFeeder.")]
        [Editor(typeof(DynamicOptionTypeEditor<OrderStatusesOptionProvider, Model.StoreFeederConnection>), typeof(UITypeEditor))]
        public QuaberiaObject OrderStatus { get; set; } = new QuaberiaObject(QuaberiaObjectType.StaticValue);

        [Category("StoreFeeder Settings")]
        [DisplayName("Warehouse")]
        [Description("Optional. You can set this to one of the values provided to only return orders located in the given warehouse in StoreFeeder.")]
        [Editor(typeof(DynamicOptionTypeEditor<WarehousesOptionProvider, Model.StoreFeederConnection>), typeof(UITypeEditor))]
        public QuaberiaObject Warehouse { get; set; } = new QuaberiaObject(QuaberiaObjectType.StaticValue);

        public ExportOrders() : base("orders")
        {
            Name = "Export Orders";
        }

        protected override string Resource => "orders";

        /// <summary>
        /// Builds the filter map for the base class. For example, Downloaded false with Channel
        /// "12" and nothing else set gives {"Downloaded": "false", "ChannelID": "12"}. Every key is
        /// distinct, so Add can never hit a duplicate.
        /// </summary>
        protected override Dictionary<string, string> GenerateQueryParameters()
        {
            var queryParameters = new Dictionary<string, string>
            {
                { nameof(Downloaded), Downloaded.ToString().ToLower() }
            };

            if (Channel.HasValue)
            {
                // The QuaberiaObject string cast supplies the chosen option's ID text.
                queryParameters.Add("ChannelID", (string)Channel);
            }

            if (OrderReference.HasValue)
            {
                queryParameters.Add("ChannelOrderRef", (string)OrderReference);
            }

            if (ShippingMethod.HasValue)
            {
                queryParameters.Add("ShippingMethodID", (string)ShippingMethod);
            }

            if (OrderStatus.HasValue)
            {
                queryParameters.Add("OrderStatus", (string)OrderStatus);
            }

            if (Warehouse.HasValue)
            {
                queryParameters.Add("WarehouseID", (string)Warehouse);
            }

            return queryParameters;
        }

        /// <summary>
        /// Order Number rendered as text identifies the record.
        /// </summary>
        protected override string GetFriendlyIdentifier(Order record)
        {
            return record.Number.ToString();
        }

        protected override DateTime? GetCreatedAt(Order record)
        {
            return record.Date;
        }

        /// <summary>
        /// Modification time comes from the status change date, not from any other order change.
        /// </summary>
        protected override DateTime? GetModifiedAt(Order record)
        {
            return record.StatusModifiedDate;
        }
    }
}
