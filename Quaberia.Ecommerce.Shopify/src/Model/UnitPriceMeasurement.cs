/*
 * Holds the unit price measurement nested in a checkout line item, with snake_case JSON keys and
 * hyphenated XML elements.
 */
using Newtonsoft.Json;
using System;
using System.Xml.Serialization;

namespace  Quaberia.Ecommerce.Shopify.Model
{
    [Serializable]
    public class UnitPriceMeasurement
    {
        [JsonProperty("measured_type")]
        [XmlElement("measured-type")]
        public string MeasuredType { get; set; }

        [JsonProperty("quantity_unit")]
        [XmlElement("quantity-unit")]
        public string QuantityUnit { get; set; }

        /// <summary>
        /// QuantityValue and ReferenceValue are strings, so numeric values arrive as text and must
        /// be parsed before use.
        /// </summary>
        [JsonProperty("quantity_value")]
        [XmlElement("quantity-value")]
        public string QuantityValue { get; set; }

        [JsonProperty("reference_unit")]
        [XmlElement("reference-unit")]
        public string ReferenceUnit { get; set; }

        [JsonProperty("reference_value")]
        [XmlElement("reference-value")]
        public string ReferenceValue { get; set; }
    }
}
