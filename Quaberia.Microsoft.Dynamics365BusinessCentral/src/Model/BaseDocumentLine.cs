using System;
using Newtonsoft.Json;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Interface;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.Model {
    /// <summary>
    /// Shared fields of document lines: a line is found by its sequence or item, and names an item or an account, by id or by its number.
    /// </summary>
    public class BaseDocumentLine : BaseDynamics365Object {
        [JsonProperty(PropertyName = "sequence")]
        public int? Sequence { get; set; }
        [JsonProperty(PropertyName = "itemId")]
        public Guid? ItemId { get; set; }
        [JsonProperty(PropertyName = "accountId")]
        public Guid? AccountId { get; set; }
        [JsonProperty(PropertyName = "lineType")]
        public string LineType { get; set; }
        [JsonProperty(PropertyName = "lineObjectNumber")]
        public string LineObjectNumber { get; set; }
        [JsonProperty(PropertyName = "description")]
        public string Description { get; set; }
        [JsonProperty(PropertyName = "quantity")]
        public decimal? Quantity { get; set; }
        [JsonProperty(PropertyName = "item")]
        public Item Item { get; set; }
        [JsonProperty(PropertyName = "account")]
        public Account Account { get; set; }
    }
}
