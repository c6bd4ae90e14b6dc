/*
 * Stock location for an inventory update, identified either by location reference or by ID. The
 * enum in TypeQuaberia drives XML, and TypeStoreFeeder translates it to and from the API's IDType
 * string. Any incoming string other than exactly "StockLocationReference" maps to ID.
 */
using Newtonsoft.Json;
using System.Xml.Serialization;

namespace Quaberia.Ecommerce.StoreFeeder.API.Model.Products
{
    public class InventoryUpdateLocation
    {

        [JsonProperty("IDType")]
        [XmlIgnore]
        public string TypeStoreFeeder
        {
            get => TypeQuaberia == InventoryUpdateLocationIDType.Reference ? "StockLocationReference" : "ID";
            set
            {
                if (value == "StockLocationReference")
                {
                    TypeQuaberia = InventoryUpdateLocationIDType.Reference;
                }
                else
                {
                    TypeQuaberia = InventoryUpdateLocationIDType.ID;
                }

            }
        }

        /// <summary>
        /// Defaults to Reference, so a new location writes IDType as "StockLocationReference" until
        /// it is changed.
        /// </summary>
        [JsonIgnore]
        [XmlElement("Type")]
        public InventoryUpdateLocationIDType TypeQuaberia { get; set; } = InventoryUpdateLocationIDType.Reference;

        public string Value { get; set; }
    }
}
