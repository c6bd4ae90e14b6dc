/*
 * Pairs an inventory item with its inventory level in one object, read from JSON keys or from an
 * XML inventory element with snake_case child names.
 */
using Newtonsoft.Json;
using System;
using System.Xml.Serialization;

namespace Quaberia.Ecommerce.Shopify.Model
{
    [Serializable]
    [XmlType("inventory")]
    public class Inventory : BaseShopifyObject
    {
        [JsonProperty("inventory_item")]
        [XmlElement("inventory_item")]
        public InventoryItem InventoryItem { get; set; }

        [JsonProperty("inventory_level")]
        [XmlElement("inventory_level")]
        public InventoryLevel InventoryLevel { get; set; }
    }
}
