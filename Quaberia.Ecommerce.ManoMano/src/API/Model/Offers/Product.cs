/*
 * Describes one marketplace offer mapped to JSON keys; its ShouldSerialize methods let Json.NET
 * drop unset numeric fields and empty carrier grids, so only supplied values reach the output.
 */
using Newtonsoft.Json;
using System.Linq;
using Quaberia.Core.Objects;

namespace Quaberia.Ecommerce.ManoMano.API.Model.Offers
{
    public class Product : BaseManoManoModel
    {
        #region Properties

        [JsonProperty("status")]
        public string Status { get; set; }

        [JsonProperty("id_me")]
        public long? ID { get; set; }

        /// <summary>
        /// Json.NET finds this by naming convention; a null ID is left out of the output rather
        /// than written as null.
        /// </summary>
        public bool ShouldSerializeID()
        {
            return ID != null;
        }

        [JsonProperty("id_me_link")]
        public string Link { get; set; }

        [JsonProperty("sku")]
        public string SKU { get; set; }

        [JsonProperty("price")]
        public double? Price { get; set; }

        public bool ShouldSerializePrice()
        {
            return Price != null;
        }

        /// <summary>
        /// Held as a nullable double; like Price, left out of the JSON when null.
        /// </summary>
        [JsonProperty("stock")]
        public double? Quantity { get; set; }

        public bool ShouldSerializeQuantity()
        {
            return Quantity != null;
        }

        [JsonProperty("shipping_time")]
        public string ShippingTime { get; set; }

        [JsonProperty("carrier_grid")]
        public SerializableDictionary<string, string> CarrierGrid { get; set; }

        /// <summary>
        /// Omitted when null or when it holds no entries, so an empty dictionary is never written.
        /// </summary>
        public bool ShouldSerializeCarrierGrid()
        {
            return CarrierGrid != null && CarrierGrid.Any();
        }

        [JsonProperty("shipping_time_carrier_grid")]
        public SerializableDictionary<string, string> ShippingTimeCarrierGrid { get; set; }

        public bool ShouldSerializeShippingTimeCarrierGrid()
        {
            return ShippingTimeCarrierGrid != null && ShippingTimeCarrierGrid.Any();
        }

        #endregion
    }
}
