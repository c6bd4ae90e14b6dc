/*
 * Stock adjustment sent to the API, with the location and the product each identified by an ID
 * type and a value. The adjustment type is kept as an enum for XML and exposed as a StoreFeeder
 * string for JSON.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Quaberia.Ecommerce.StoreFeeder.API.Model.Interfaces;
using Quaberia.Ecommerce.StoreFeeder.Model;

namespace Quaberia.Ecommerce.StoreFeeder.API.Model.Products
{
    public class InventoryUpdate : IImportable
    {
        public string ExternalID { get; set; }

        public List<Error> Errors { get; set; }
        /// <summary>
        /// Errors is left out when it is null or empty.
        /// </summary>
        public bool ShouldSerializeErrors() => this.Errors != null && this.Errors.Any();

        [JsonProperty("StockLocationID")]
        public InventoryUpdateLocation Location { get; set; }

        [JsonIgnore]
        [XmlElement("AdjustmentType")]
        public InventoryAdjustmentType AdjustmentTypeQuaberia { get; set; }
        /// <summary>
        /// JSON-only view of AdjustmentTypeQuaberia. Reading gives "RelativeAdjustment" for
        /// Relative and "AbsoluteAdjustment" for every other value. Writing sets Relative only for
        /// the exact, case-sensitive string "RelativeAdjustment", so null, empty,
        /// "relativeadjustment" or any unknown text becomes Absolute.
        /// </summary>
        [JsonProperty("AdjustmentType")]
        [XmlIgnore]
        public string AdjustmentTypeStoreFeeder
        {
            get => AdjustmentTypeQuaberia == InventoryAdjustmentType.Relative ? "RelativeAdjustment" : "AbsoluteAdjustment";
            set
            {
                if (value == "RelativeAdjustment")
                {
                    AdjustmentTypeQuaberia = InventoryAdjustmentType.Relative;
                }
                else
                {
                    AdjustmentTypeQuaberia = InventoryAdjustmentType.Absolute;
                }
            }
        }

        [JsonProperty("AdjustmentAmount")]
        public int? Quantity { get; set; }

        public string Reason { get; set; }

        [JsonProperty("ProductIDType")]
        public InventoryUpdateProduct Product { get; set; } = new InventoryUpdateProduct();

    }
}
