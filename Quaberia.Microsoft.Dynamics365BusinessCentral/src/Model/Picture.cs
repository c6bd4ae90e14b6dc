/*
 * Maps picture metadata to and from JSON: parent type, width and height, content type, and the
 * OData media edit and read links for the picture content.
 */
using Newtonsoft.Json;
using Quaberia.Microsoft.Dynamics365BusinessCentral.ApiClient;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Interface;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.Model {
    public class Picture : BaseDynamics365Object {
        [JsonProperty(PropertyName = "parentType")]
        public string ParentType { get; set; }
        [JsonProperty(PropertyName = "width")]
        public int? Width { get; set; }
        [JsonProperty(PropertyName = "height")]
        public int? Height { get; set; }
        [JsonProperty(PropertyName = "contentType")]
        public string ContentType { get; set; }
        [JsonProperty(PropertyName = "pictureContent@odata.mediaEditLink")]
        public string PictureContentEditLink { get; set; }
        [JsonProperty(PropertyName = "pictureContent@odata.mediaReadLink")]
        public string PictureContentReadLink { get; set; }

        /// <summary>
        /// JsonIgnore keeps PictureContent out of serialization in both directions. It stays null
        /// after deserialization until code assigns it.
        /// </summary>
        [JsonIgnore]
        public string PictureContent { get; set; }
    }
}
