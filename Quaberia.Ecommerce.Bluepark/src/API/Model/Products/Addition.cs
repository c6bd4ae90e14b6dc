/*
 * Product addition mapped to JSON, with optional charge, weight and custom field data; null or
 * empty parts are left out when the object is written.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using Quaberia.Ecommerce.Bluepark.API.Model.Orders;

namespace Quaberia.Ecommerce.Bluepark.API.Model.Products
{
    public class Addition : BaseBlueparkModel
    {
        [JsonProperty("reference")]
        public string Reference { get; set; }

        [JsonProperty("charge")]
        public double? ChargeTotal { get; set; }
        /// <summary>
        /// A null charge is not written.
        /// </summary>
        public bool ShouldSerializeChargeTotal() => ChargeTotal != null;

        [JsonProperty("weight")]
        public double? Weight { get; set; }
        public bool ShouldSerializeWeight() => Weight != null;

        [JsonProperty("field")]
        public CustomField CustomField { get; set; } = new CustomField();
        /// <summary>
        /// The default CustomField instance is not null, so this checks its ID, Name and Value; an
        /// untouched default with all three empty is omitted.
        /// </summary>
        public bool ShouldSerializeCustomField() => CustomField != null && (!string.IsNullOrEmpty(CustomField.ID) || !string.IsNullOrEmpty(CustomField.Name) || !string.IsNullOrEmpty(CustomField.Value));

        [JsonProperty("fields")]
        public List<CustomField> CustomFields { get; set; } = new List<CustomField>();
        /// <summary>
        /// An empty list, which is the default, is skipped just as null is.
        /// </summary>
        public bool ShouldSerializeCustomFields() => CustomFields != null && CustomFields.Count > 0;
    }
}
