namespace Quaberia.VelriRen.Objects.Rest {
    using System.Collections.Generic;
    using System.Xml.Serialization;
    using Quaberia.VelriRen.Objects.Rest.Attributes;
    using Quaberia.VelriRen.Objects.Rest.References;
    using Quaberia.VelriRen.RestApiClient;

    /// <summary>
    /// Represents an integration to a General Ledger.
    /// </summary>
    [RestApiResource("/finance/glInterfaces")]
    public class GLInterface : BaseVelriRenRestObject {
        /// <summary>
        /// Represents the name of the integration.
        /// </summary>
        [XmlElement("name")]
        public string name { get; set; }

        /// <summary>
        /// Represents the capabilities of this integration.
        /// </summary>
        [XmlArray("capabilities")]
        [XmlArrayItem("capability")]
        public List<GLInterfaceCapabilityEnum> capabilities { get; set; }

        /// <summary>
        /// Represents whether or not to use Location level sync.
        /// </summary>
        [XmlElement("locationLevelFlag")]
        public bool? locationLevelFlag { get; set; }

        /// <summary>
        /// Represents the GL Class configured level.
        /// </summary>
        [XmlElement("glClassLevel")]
        public int? glClassLevel { get; set; }

        /// <summary>
        /// Represents the number of custom accounts
        /// </summary>
        [XmlElement("numberOfCustomAccounts")]
        public int? numberOfCustomAccounts { get; set; }

        /// <summary>
        /// Indicates whether unposted invoice transactions are allowed in
        /// the intergration.
        /// </summary>
        [XmlElement("unpostedInvoiceFlag")]
        public bool? unpostedInvoiceFlag { get; set; }

        /// <summary>
        /// Indicates whether a set GL clearing
        /// Date represents all dates prior to that date
        /// as closed.
        /// </summary>
        [XmlElement("useGLClearingDateAsGLClosedDateFlag")]
        public bool? useGLClearingDateAsGLClosedDateFlag { get; set; }

        /// <summary>
        /// Represents the location of the integration interface.
        /// </summary>
        [XmlElement("hostedLocation")]
        public string hostedLocation { get; set; }

        /// <summary>
        /// Represents the URL for the integration.
        /// </summary>
        [XmlElement("url")]
        public string url { get; set; }

        /// <summary>
        /// Represents the directionality of the integration.
        /// </summary>
        [XmlElement("type")]
        public GLInterfaceTypeEnum type { get; set; }

        /// <summary>
        /// Represents the description for this GL account.
        /// </summary>
        [XmlElement("description")]
        public string description { get; set; }
    }
}
