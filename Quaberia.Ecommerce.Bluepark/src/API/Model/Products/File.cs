/*
 * Downloadable product file whose numeric downloaded value is exposed as a nullable boolean.
 */
using Newtonsoft.Json;
using System.Xml.Serialization;

namespace Quaberia.Ecommerce.Bluepark.API.Model.Products
{
    public class File
    {
        [JsonProperty("value")]
        public string Value { get; set; }

        [JsonProperty("url")]
        public string URL { get; set; }

        [JsonProperty("downloaded")]
        [XmlIgnore]
        public int? Downloaded { get; set; }

        [JsonIgnore]
        public bool? IsDownloaded
        {
            get
            {
                // Any non-zero number reads as true: 1 or 2 give true, 0 gives false, and null
                // stays null.
                if (Downloaded != null) return Downloaded != 0;
                return null;
            }
        }
        public bool ShouldSerializeIsDownloaded() => IsDownloaded != null;
    }
}
