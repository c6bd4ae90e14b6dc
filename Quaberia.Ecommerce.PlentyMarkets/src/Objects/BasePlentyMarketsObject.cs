/*
 * Id and timestamp fields shared by the API objects; quaberiaExternalId is kept out of JSON.
 */
using System;

namespace Quaberia.Ecommerce.PlentyMarkets.Objects
{
    public class BasePlentyMarketsObject
    {        
        public int? id { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public string quaberiaExternalId { get; set; }
        public DateTime? createdAt { get; set; }
        public DateTime? updatedAt { get; set; }
    }
}
