using System;
using Newtonsoft.Json;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Interface;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.Model {
    /// <summary>
    /// Item; its category is given by id or code, and its default dimensions are imported as children of the item.
    /// </summary>
    public class Item : BaseDynamics365Object, IHasModifiedDate, IHasNumber {
        [JsonProperty(PropertyName = "number")]
        public string Number { get; set; }
        [JsonProperty(PropertyName = "displayName")]
        public string DisplayName { get; set; }
        [JsonProperty(PropertyName = "itemCategoryId")]
        public Guid? ItemCategoryId { get; set; }
        [JsonProperty(PropertyName = "itemCategoryCode")]
        public string ItemCategoryCode { get; set; }
        [JsonProperty(PropertyName = "lastModifiedDateTime")]
        public DateTime? LastModifiedDateTime { get; set; }
        [JsonProperty(PropertyName = "itemCategory")]
        public ItemCategory ItemCategory { get; set; }
        [JsonProperty(PropertyName = "defaultDimensions")]
        public DefaultDimension[] DefaultDimensions { get; set; }
        [JsonProperty(PropertyName = "picture")]
        public Picture Picture { get; set; }
    }
}
