using Newtonsoft.Json;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.Model {
    /// <summary>
    /// Shared fields of sales document lines.
    /// </summary>
    public class BaseSalesDocumentLine : BaseDocumentLine {
        [JsonProperty(PropertyName = "unitPrice")]
        public decimal? UnitPrice { get; set; }
    }
}
