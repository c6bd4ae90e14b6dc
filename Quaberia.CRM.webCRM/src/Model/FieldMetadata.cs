/*
 * Holds one field's metadata as read and written by Json.NET under "FieldMetadata"-prefixed keys,
 * including an optional list of dropdown entries. The constructor starts that list empty, so it is
 * empty rather than null when the key is absent.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Quaberia.CRM.webCRM.Model
{
    [Serializable]
    public class FieldMetadata
    {
        #region Serialized Properties

        [JsonProperty("FieldMetadataDbFieldName")]
        public string DbFieldName { get; set; }

        [JsonProperty("FieldMetadataFriendlyFieldName")]
        public string FriendlyFieldName { get; set; }

        /// <summary>
        /// A plain int with no null state, so it is always written and is 0 when the key is
        /// missing.
        /// </summary>
        [JsonProperty("FieldMetadataId")]
        public int Id { get; set; }

        [JsonProperty("FieldMetadataLabel")]
        public string Label { get; set; }

        [JsonProperty("FieldMetadataSortOrder")]
        public int? SortOrder { get; set; }
        public bool ShouldSerializeSortOrder() { return SortOrder.HasValue; }

        [JsonProperty("FieldMetadataDisplayType")]
        public string DisplayType { get; set; }

        [JsonProperty("FieldMetadataTextFieldMaxLength")]
        public int? TextFieldMaxLength { get; set; }
        public bool ShouldSerializeTextFieldMaxLength() { return TextFieldMaxLength.HasValue; }

        [JsonProperty("FieldMetadataDropdownListData")]
        public List<FieldMetadataDropdownList> DropdownListData { get; set; }

        #endregion

        public FieldMetadata()
        {
            DropdownListData = new List<FieldMetadataDropdownList>();
        }
    }
}
