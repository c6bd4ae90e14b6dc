/*
 * Wraps an optional integer stock quantity read from or written as JSON.
 */
using Newtonsoft.Json;

namespace Quaberia.Ecommerce.ManoMano.API.Model.Offers
{
    public class ProductStock
    {
        #region Properties

        [JsonProperty("quantity")]
        public int? Quantity { get; set; }

        #endregion
    }
}
