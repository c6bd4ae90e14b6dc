/*
 * Exports orders from the v2 orders resource, with optional date and order status filters. For
 * each order returned, the linked product lines are always fetched, and the linked shipping
 * addresses and coupons are fetched when their settings are on.
 */
using RestSharp;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Quaberia.Core.Attributes;
using Quaberia.Core.Editors;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.BigCommerceV3.ApiClient;
using Quaberia.Ecommerce.BigCommerceV3.Objects;
using Quaberia.Ecommerce.BigCommerceV3.OptionProviders;

namespace Quaberia.Ecommerce.BigCommerceV3.Tasks
{
    [Serializable]
    [Task("Export Orders", "Workflow")]
    [HelpLink("bigcommerce-v3/export-orders.html")]
    public class ExportOrders : BaseFilterableExportTask<Order, ApiResponseV2Array<Order>, NewModifiedAllExportSettings, NewModifiedAllEnum>
    {
        #region Attributes

        [Category("Export Settings")]
        [DisplayName("Export Shipping Addresses")]
        [Description("Set to true to export detailed shipping address information")]
        public bool ExportShippingAddresses { get; set; }
 
        [Category("Export Settings")]
        [DisplayName("Export Coupons")]
        [Description("Set to true to export detailed coupon information")]
        public bool ExportCoupons { get; set; }

        /// <summary>
        /// The editor fills this setting with status choices from OrderStatusOptionProvider, using
        /// the BigCommerce V3 connection. At request time the value must parse as an integer.
        /// </summary>
        [Category("Export Settings")]
        [DisplayName("Order Status ID")]
        [Description("If set, only orders with this status ID will be exported.")]
        [Editor(typeof(DynamicOptionTypeEditor<OrderStatusOptionProvider, BigCommerceV3Connection>), typeof(System.Drawing.Design.UITypeEditor))]
        public QuaberiaObject OrderStatus { get; set; }

        #endregion

        public ExportOrders()
        {
            Name = "Export Orders";

            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "big_commerce_export_orders.xml");

            ExportShippingAddresses = true;
            // By default shipping addresses are exported and coupons are not, and the empty status
            // value means no status filter.
            ExportCoupons = false;
            OrderStatus = new QuaberiaObject(QuaberiaObjectType.StaticValue);
        }

        protected override string GetResource()
        {
            return "v2/orders";
        }

        /// <summary>
        /// The date filter follows the export type: Modified sends min_date_modified, New sends
        /// min_date_created, and any other type sends no date filter. The status filter is added
        /// separately whenever the status setting holds a value.
        /// </summary>
        protected override void AddParameters(List<Parameter> parameters)
        {
            if (ExportSettings.ExportType == NewModifiedAllEnum.Modified)
            {
                parameters.Add(new QueryParameter("min_date_modified", GetFormattedDateParameter(ExportSettings.DateTimeModified)));
            }
            else if (ExportSettings.ExportType == NewModifiedAllEnum.New)
            {
                parameters.Add(new QueryParameter("min_date_created", GetFormattedDateParameter(ExportSettings.DateTimeCreated)));
            }
            if (OrderStatus.HasValue)
            {
                int orderStatusId;
                // A value of "11" adds status_id=11. A value such as "Shipped" throws instead,
                // which stops the export rather than exporting orders of every status.
                if (int.TryParse((string)OrderStatus, out orderStatusId))
                {
                    parameters.Add(new QueryParameter("status_id", orderStatusId.ToString()));
                }
                else
                {
                    throw new System.Exception("The 'Order Status ID' task setting must contain an integer value.");
                }   
            }
        }

        /// <summary>
        /// Products are fetched for every order. Shipping addresses and coupons each cost a linked
        /// request per order, so they are fetched only when their setting is on.
        /// </summary>
        protected override void ProcessRecord(Order record)
        {
            LinkedResourceHelper.FetchLinkedData(record.products);
            if (ExportShippingAddresses)
            {
                LinkedResourceHelper.FetchLinkedData(record.shipping_addresses);
            }
            if (ExportCoupons)
            {
                LinkedResourceHelper.FetchLinkedData(record.coupons);
            }
        }
    }
}
