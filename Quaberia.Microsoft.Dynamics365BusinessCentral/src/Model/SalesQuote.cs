using Newtonsoft.Json;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.Model {
    /// <summary>
    /// Sales quote; its lines travel as salesQuoteLines and are reached through the base class Lines.
    /// </summary>
    public class SalesQuote : BaseSalesDocument<SalesQuoteLine> {
        [JsonProperty(PropertyName = "salesQuoteLines")]
        public SalesQuoteLine[] SalesQuoteLines { get; set; }
        [JsonIgnore]
        [System.Xml.Serialization.XmlIgnore]
        public override SalesQuoteLine[] Lines { get => SalesQuoteLines; set => SalesQuoteLines = value; }
        [JsonProperty(PropertyName = "pdfDocument")]
        public PdfDocument PdfDocument { get; set; }
    }
}
