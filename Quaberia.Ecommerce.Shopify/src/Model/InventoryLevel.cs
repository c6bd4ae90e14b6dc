using Newtonsoft.Json;
using System;
using System.Xml.Serialization;

namespace Quaberia.Ecommerce.Shopify.Model
{
    /// <summary>
    /// Stock level of one inventory item at one location.
    /// </summary>
    [Serializable]
    [XmlType("inventory_level")]
    public class InventoryLevel
    {
        /// <summary>
        /// The SKU and location name are local lookup keys kept out of the JSON body; they are used
        /// to find the IDs.
        /// </summary>
        [JsonIgnore]
        [XmlElement("sku")]
        public string Sku { get; set; }

        /// <summary>
        /// The ID of the inventory item.
        /// </summary>
        [JsonProperty("inventory_item_id")]
        [XmlElement("inventory_item_id")]
        public long? InventoryItemId { get; set; }

        /// <summary>
        /// The ShouldSerialize methods leave null IDs and dates out of the JSON body instead of
        /// sending them as null.
        /// </summary>
        public bool ShouldSerializeInventoryItemId()
        {
            return InventoryItemId.HasValue;
        }

        [JsonIgnore]
        [XmlElement("location")]
        public string LocationName { get; set; }

        /// <summary>
        /// The id of the location that the inventory item is stocked at.
        /// </summary>
        [JsonProperty("location_id")]
        [XmlElement("location_id")]
        public long? LocationId { get; set; }

        public bool ShouldSerializeLocationId()
        {
            return LocationId.HasValue;
        }

        /// <summary>
        /// The location object is only carried in XML and is never sent in JSON.
        /// </summary>
        [JsonIgnore]
        [XmlElement("locations")]
        public Location Location { get; set; }

        /// <summary>
        /// The quantity level. Returns null if the inventory item isn't tracked.
        /// </summary>
        [JsonProperty("available")]
        [XmlElement("available")]
        public int? Available { get; set; }

        /// <summary>
        /// The date and time (ISO 8601 format) when the inventory level was last modified.
        /// </summary>
        [JsonProperty("updated_at")]
        [XmlElement("updated_at")]
        public DateTime? UpdatedAt { get; set; }

        public bool ShouldSerializeUpdatedAt()
        {
            return UpdatedAt.HasValue;
        }

        [JsonProperty("admin_graphql_api_id")]
        [XmlElement("admin_graphql_api_id")]
        public string AdminGraphqlApiId { get; set; }
    }

    /// <summary>
    /// Exposes the inventory_levels array as Values so the pagination helper can collect it.
    /// </summary>
    public class InventoryLevelListResponse : BaseListResponse<InventoryLevel>
    {
        [JsonProperty("inventory_levels")]
        public System.Collections.Generic.List<InventoryLevel> InventoryLevels { get; set; }

        public override System.Collections.Generic.IEnumerable<InventoryLevel> Values => InventoryLevels;
    }
}
