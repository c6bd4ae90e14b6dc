/*
 * Adds nullable creation and update timestamps to the shared Shopify base object, for models such
 * as Checkout that carry both.
 */
using Newtonsoft.Json;
using System;
using System.Xml.Serialization;

namespace  Quaberia.Ecommerce.Shopify.Model
{
    [Serializable]
    public class BaseDateFilterableObject : BaseShopifyObject
    {
        [JsonProperty("created_at")]
        [XmlElement("created-at")]
        public DateTime? CreatedAt { get; set; }

        [JsonProperty("updated_at")]
        [XmlElement("updated-at")]
        public DateTime? UpdatedAt { get; set; }
    }
}
