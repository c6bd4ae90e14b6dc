/*
 * Billing cycle record tagged with a finance billing cycles base URL, adding identifier, name,
 * default flag and billing option to the inherited id, metadata and error fields.
 */
namespace Quaberia.VelriRen.Objects.Rest {
    using Newtonsoft.Json;
    using System.Xml.Serialization;
    using Quaberia.VelriRen.Objects.Rest.Attributes;

    /// <summary>
    /// Each property pairs matching JsonProperty and XmlElement names, so JSON and XML both use the
    /// lower-camel field names. BillingOptions is nullable, so an unset value stays null rather
    /// than reading as RegularPayment, the enum's zero value.
    /// </summary>
    [RestApiResource("/finance/billingCycles")]
    public class BillingCycle : BaseVelriRenRestObject {
        /// <summary>
        /// Identifier
        /// </summary>
        [JsonProperty("identifier")]
        [XmlElement("identifier")]
        public string Identifier { get; set; }

        /// <summary>
        /// Name
        /// </summary>
        [JsonProperty("name")]
        [XmlElement("name")]
        public string Name { get; set; }

        /// <summary>
        /// Default Flag
        /// </summary>
        [JsonProperty("defaultFlag")]
        [XmlElement("defaultFlag")]
        public bool? DefaultFlag { get; set; }

        /// <summary>
        /// Billing Options
        /// </summary>
        [JsonProperty("billingOptions")]
        [XmlElement("billingOptions")]
        public BillingOptionsEnum? BillingOptions { get; set; }

    }
}
