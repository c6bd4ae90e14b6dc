using System.Collections.Generic;
using Newtonsoft.Json;
using System.Xml.Serialization;

namespace Quaberia.Ecommerce.ManoMano.API.Model
{
    /// <summary>
    /// Base of every record read from or sent to Mano Mano.
    /// </summary>
    public abstract class BaseManoManoModel
    {
        [JsonProperty("seller_contract_id")]
        public long? SellerContractID { get; set; }

        public bool ShouldSerializeSellerContractID()
        {
            return SellerContractID != null;
        }
    }

    /// <summary>
    /// One page of records as the API answers a read.
    /// </summary>
    public class ManoManoResponse<T>
    {
        [JsonProperty("content")]
        public List<T> Records { get; set; }

        [JsonProperty("pagination")]
        public Pagination Pagination { get; set; }
    }

    public class Pagination
    {
        [JsonProperty("items")]
        public int? Items { get; set; }

        [JsonProperty("links")]
        public PaginationLinks Links { get; set; }
    }

    public class PaginationLinks
    {
        [JsonProperty("next")]
        public string Next { get; set; }
    }
}
