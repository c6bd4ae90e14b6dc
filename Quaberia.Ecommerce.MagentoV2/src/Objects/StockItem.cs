/*
 * Models a stock item with quantity, sale limits, notification and increment settings, most paired
 * with a use_config flag. The sku travels under the name sku in both formats through two
 * properties: ProductSku binds JSON and QuaberiaSku carries XML. unique_id is keyed on item_id
 * rather than sku.
 */
using System;
using System.Xml.Serialization;
using Quaberia.Ecommerce.MagentoV2.ApiClient;
using Quaberia.Ecommerce.MagentoV2.Extensions;
using Quaberia.Ecommerce.MagentoV2.Interfaces;
using Newtonsoft.Json;

namespace Quaberia.Ecommerce.MagentoV2.Objects
{
    [Serializable]
    [JsonRoot("stock_item")]
    public class StockItem : BaseMagentoObject, IUniqueIdObject
    {
        public int? item_id { get; set; }
        public int? product_id { get; set; }
        public int? stock_id { get; set; }
        public double? qty { get; set; }
        public bool? is_in_stock { get; set; }
        public bool? is_qty_decimal { get; set; }
        public bool? show_default_notification_message { get; set; }
        public bool? use_config_min_qty { get; set; }
        public double? min_qty { get; set; }
        public int? use_config_min_sale_qty { get; set; }
        public double? min_sale_qty { get; set; }
        public bool? use_config_max_sale_qty { get; set; }
        public double? max_sale_qty { get; set; }
        public bool? use_config_backorders { get; set; }
        public int? backorders { get; set; }
        public bool? use_config_notify_stock_qty { get; set; }
        public double? notify_stock_qty { get; set; }
        public bool? use_config_qty_increments { get; set; }
        public double? qty_increments { get; set; }
        public bool? use_config_enable_qty_inc { get; set; }
        public bool? enable_qty_increments { get; set; }
        public bool? use_config_manage_stock { get; set; }
        public bool? manage_stock { get; set; }
        public string low_stock_date { get; set; }
        public bool? is_decimal_divided { get; set; }
        public int? stock_status_changed_auto { get; set; }
        /// <summary>
        /// JsonProperty binds the JSON sku field here; this property is the only stored copy of the
        /// sku.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("sku")]
        public string ProductSku { get; set; }

        /// <summary>
        /// Newtonsoft.Json and XmlSerializer both honour this method, so ProductSku itself is never
        /// written. JSON input can still fill it from sku, and XML writes the value through
        /// QuaberiaSku.
        /// </summary>
        public bool ShouldSerializeProductSku()
        {
            return false;
        }
        /// <summary>
        /// XML reads and writes the sku element through this wrapper, which stores into ProductSku,
        /// so both serializers share one value.
        /// </summary>
        [XmlElement("sku")]
        [JsonIgnore]
        public string QuaberiaSku
        {
            get { return ProductSku; }
            set { ProductSku = value; }
        }
        /// <summary>
        /// Keyed on item_id, not sku; it converts through the nullable-int extension methods and is
        /// excluded from both serializers.
        /// </summary>
        [XmlIgnore]
        [JsonIgnore]
        public string unique_id
        {
            get { return item_id.GetNullableIntAsString(); }
            set { item_id = value.GetStringAsNullableInt(); }
        }
    }
}
