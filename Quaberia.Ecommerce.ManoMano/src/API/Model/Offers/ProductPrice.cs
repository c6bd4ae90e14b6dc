/*
 * Wraps an optional VAT-inclusive price under the JSON key price_vat_included.
 */
using Newtonsoft.Json;

namespace Quaberia.Ecommerce.ManoMano.API.Model.Offers
{
    public class ProductPrice
    {
        #region Properties

        [JsonProperty("price_vat_included")]
        public double? PriceIncludingVAT { get; set; }

        #endregion
    }
}
