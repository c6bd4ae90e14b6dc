/*
 * Holds one returned document as three strings: its image format name, its content and its type
 * code, none of which is decoded here.
 */
using Newtonsoft.Json;

namespace Quaberia.SAAS.DhlExpress.Model.CreateShipmentResponse
{
    public class Document
    {
        [JsonProperty("imageFormat")]
        public string ImageFormat { get; set; }
        [JsonProperty("content")]
        public string Content { get; set; }
        [JsonProperty("typeCode")]
        public string TypeCode { get; set; }


    }
}
