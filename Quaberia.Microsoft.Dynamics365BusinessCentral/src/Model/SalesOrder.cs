using Newtonsoft.Json;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.Model {
    /// <summary>
    /// Sales order; its lines travel as salesOrderLines and are reached through the base class Lines.
    /// </summary>
    public class SalesOrder : BaseSalesDocument<SalesOrderLine> {
        [JsonProperty(PropertyName = "salesOrderLines")]
        public SalesOrderLine[] SalesOrderLines { get; set; }
        [JsonIgnore]
        [System.Xml.Serialization.XmlIgnore]
        public override SalesOrderLine[] Lines { get => SalesOrderLines; set => SalesOrderLines = value; }
    }
}
