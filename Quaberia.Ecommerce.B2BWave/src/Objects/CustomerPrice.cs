/*
 * One customer-specific price, sent as XML under customer_price and as JSON. The descriptive
 * fields, external_id and errors are JsonIgnore. JSON therefore carries only product_id,
 * customer_id, apply_extra_discounts and price, while XML carries every property.
 */
using System.Xml;
using System.Xml.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Quaberia.Ecommerce.B2BWave.Interfaces;

namespace Quaberia.Ecommerce.B2BWave.Objects
{
    [XmlType("customer_price")]
    public class CustomerPrice : B2BWaveBaseObject, IB2BWaveImportObject
    {
        #region Listed Properties

        /// <summary>
        /// Defaults to an empty string so XmlSerializer writes an empty element instead of omitting
        /// it, as it would for null.
        /// </summary>
        [JsonIgnore()]
        [XmlElement("product_code")]
        public string ProductCode { get; set; } = "";

        [JsonIgnore()]
        [XmlElement("product_name")]
        public string ProductName { get; set; } = "";

        [JsonIgnore()]
        [XmlElement("customer_name")]
        public string CustomerName { get; set; } = "";

        [JsonIgnore()]
        [XmlElement("customer_email")]
        public string CustomerEmail { get; set; } = "";

        [JsonIgnore()]
        public string external_id { get; set; }

        [JsonIgnore()]
        [XmlArray(ElementName = "errors")]
        [XmlArrayItem(ElementName = "error")]
        public string[] errors { get; set; } = new string[] { };

        [JsonProperty("product_id")]
        [XmlElement("product_id")]
        public string ProductId { get; set; }

        [JsonProperty("customer_id")]
        [XmlElement("customer_id")]
        public string CustomerId { get; set; }

        /// <summary>
        /// Nullable and without a ShouldSerialize method, so an unset value reaches JSON as null
        /// unless the serializer settings skip nulls.
        /// </summary>
        [JsonProperty("apply_extra_discounts")]
        [XmlElement("apply_extra_discounts")]
        public bool? ApplyExtraDiscounts { get; set; }

        [JsonProperty("price")]
        [XmlElement("price")]
        public double? Price { get; set; }

        #endregion

        public CustomerPrice() : base() { }
    }
}
