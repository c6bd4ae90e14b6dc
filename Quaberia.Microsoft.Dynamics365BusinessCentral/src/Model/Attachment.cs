/*
 * Describes a file attached to another Business Central record, which ParentId and ParentType
 * identify. The JSON carries only a read link for the content, under an OData annotation key.
 * AttachmentContent is ignored by the serializer, so any value in it is set and used outside the
 * JSON mapping.
 */
using System;
using Newtonsoft.Json;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.Model
{
	// https://learn.microsoft.com/en-us/dynamics365/business-central/dev-itpro/api-reference/v2.0/resources/dynamics_attachment
	public class Attachment : BaseDynamics365Object
    {
        [JsonProperty("parentId")]
        public Guid? ParentId { get; set; }
        [JsonProperty("fileName")]
        public string FileName { get; set; }
        [JsonProperty("byteSize")]
        public int? ByteSize { get; set; }
        [JsonProperty("attachmentContent@odata.mediaReadLink")]
        public string AttachmentContentReadLink { get; set; }
        [JsonIgnore]
        public string AttachmentContent { get; set; }
        [JsonProperty("lastModifiedDateTime")]
        public DateTime? LastModifiedDateTime { get; set; }
        [JsonProperty("parentType")]
        public string ParentType { get; set; }
    }
}
