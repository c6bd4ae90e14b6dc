using System.Xml.Serialization;
using System.Collections.Generic;
using RestSharp;
using Newtonsoft.Json;

namespace Quaberia.SAAS.DhlExpress.Model.UploadInvoiceDataRequest {
    /// <summary>
    /// Image options for the upload. When the list is null, whether it is sent at all depends on
    /// the serializer settings.
    /// </summary>
    public class UploadInvoiceDataRequestOutputImageProperties {
        /// <summary>
        /// Add new image(s) to output images
        /// </summary>
        /// <value>Add new image(s) to output images</value>
        [JsonProperty("imageOptions")]
        [XmlArrayItem("ImageOption")]
        public List<UploadInvoiceDataRequestOutputImagePropertiesImageOptions> ImageOptions { get; set; }
    }
}
