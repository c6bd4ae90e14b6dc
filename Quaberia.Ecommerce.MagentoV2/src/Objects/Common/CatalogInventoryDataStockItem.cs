/*
 * Stock settings for one product within a stock and website: the quantity, the in-stock state and
 * the minimum, maximum, increment, backorder and notification rules, most of them paired with a
 * use_config_ flag.
 */
using System;
using System.Xml.Serialization;
using Quaberia.Core.Objects;

namespace Quaberia.Ecommerce.MagentoV2.Objects.Common
{
    // CatalogInventoryDataStockItem -- auto-generated
    // Documentation at http://devdocs.magento.com/codelinks/attributes.html#CatalogInventoryDataStockItem
    // Generated 2023-06-28T19:43:38+00:00
    // VERSION: "2.4.5"
    [Serializable()]
    public class CatalogInventoryDataStockItem : CustomObject
    {
        public int? item_id { get; set; }
        public int? product_id { get; set; }
        public int? website_id { get; set; }
        public int? stock_id { get; set; }
        /// <summary>
        /// The quantity fields are doubles, so fractional stock values survive a round trip.
        /// </summary>
        public double? qty { get; set; }
        public bool? is_in_stock { get; set; }
        public bool? is_qty_decimal { get; set; }
        public bool? show_default_notification_message { get; set; }
        public bool? use_config_min_qty { get; set; }
        public double? min_qty { get; set; }
        /// <summary>
        /// Typed int? where the other use_config_ flags are bool?, so the serialiser expects a
        /// number here rather than true or false.
        /// </summary>
        public int? use_config_min_sale_qty { get; set; }
        public double? min_sale_qty { get; set; }
        public bool? use_config_max_sale_qty { get; set; }
        public double? max_sale_qty { get; set; }
        public bool? use_config_backorders { get; set; }
        /// <summary>
        /// Stored as the raw number received; nothing in this class interprets it.
        /// </summary>
        public int? backorders { get; set; }
        public bool? use_config_notify_stock_qty { get; set; }
        public double? notify_stock_qty { get; set; }
        public bool? use_config_qty_increments { get; set; }
        public double? qty_increments { get; set; }
        public bool? use_config_enable_qty_inc { get; set; }
        public bool? enable_qty_increments { get; set; }
        public bool? use_config_manage_stock { get; set; }
        public bool? manage_stock { get; set; }
        /// <summary>
        /// Kept as a string, so no date parsing or time-zone conversion happens for this field.
        /// </summary>
        public string low_stock_date { get; set; }
        public bool? is_decimal_divided { get; set; }
        public int? stock_status_changed_auto { get; set; }
    }
}
