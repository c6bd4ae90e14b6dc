/*
 * Holds one text and value pair of a dropdown list, with JSON keys that match the property names.
 */
using Newtonsoft.Json;
using System;

namespace Quaberia.CRM.webCRM.Model
{
    [Serializable]
    public class FieldMetadataDropdownList
    {
        #region Serialized Properties

        [JsonProperty("Text")]
        public string Text { get; set; }

        [JsonProperty("Value")]
        public string Value { get; set; }

        #endregion
    }
}
