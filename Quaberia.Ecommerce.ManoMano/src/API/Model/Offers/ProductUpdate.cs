using System.Collections.Generic;
using Newtonsoft.Json;
using Quaberia.Ecommerce.ManoMano.Interfaces;
using Quaberia.Ecommerce.ManoMano.Objects;

namespace Quaberia.Ecommerce.ManoMano.API.Model.Offers
{
    /// <summary>
    /// New price and/or stock of one product.
    /// </summary>
    public class ProductUpdate : BaseManoManoModel, IImportObject
    {
        [JsonProperty("sku")]
        public string SKU { get; set; }

        [JsonProperty("price")]
        public ProductPrice Price { get; set; }

        [JsonProperty("stock")]
        public ProductStock Stock { get; set; }

        [JsonIgnore]
        public string ExternalID { get; set; }

        [JsonIgnore]
        public List<Error> Errors { get; set; } = new List<Error>();

        public string GetInternalID()
        {
            return this.SKU;
        }
    }

    /// <summary>
    /// The body of a PATCH of offers.
    /// </summary>
    public class OfferUpdate
    {
        [JsonProperty("content")]
        public List<Offer> Offers { get; set; }
    }

    public class Offer
    {
        [JsonProperty("seller_contract_id")]
        public long SellerContractID { get; set; }

        [JsonProperty("products")]
        public List<ProductUpdate> ProductUpdates { get; set; }
    }
}
