/*
 * Maps a PDF document record whose content is not carried in its own JSON. The payload holds a
 * media read link, and PdfDocumentContent is marked JsonIgnore, so it is neither read from nor
 * written to JSON.
 */
using Newtonsoft.Json;
using System;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.Model {
    public class PdfDocument : BaseDynamics365Object {
        [JsonProperty(PropertyName = "parentId")]
        public Guid? ParentId { get; set; }
        [JsonProperty(PropertyName = "parentType")]
        public string ParentType { get; set; }
        [JsonProperty(PropertyName = "pdfDocumentContent@odata.mediaReadLink")]
        public string PdfDocumentContentReadLink { get; set; }

        [JsonIgnore]
        public string PdfDocumentContent { get; set; }
    }
}
