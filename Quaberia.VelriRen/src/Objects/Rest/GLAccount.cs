namespace Quaberia.VelriRen.Objects.Rest {
    using System.Xml.Serialization;
    using Quaberia.VelriRen.Objects.Rest.Attributes;
    using Quaberia.VelriRen.Objects.Rest.References;

    /// <summary>
    /// GL accounts can be routed to external accounting systems through the sendToAllGLFlag.
    /// </summary>
    [RestApiResource("/finance/glAccounts")]
    public class GLAccount : BaseVelriRenRestObject {

        /// <summary>
        /// accountNumber
        /// </summary>
        /// <remarks>Represents the account number for this GL account.</remarks>
        [XmlElement("accountNumber")]
        public string accountNumber { get; set; }

        /// <summary>
        /// description
        /// </summary>
        /// <remarks>Represents the description for this GL account.</remarks>
        [XmlElement("description")]
        public string description { get; set; }

        /// <summary>
        /// activeFlag
        /// </summary>
        /// <remarks>Represents the active status of the GL account. null / true / false do not use</remarks>
        [XmlElement("activeFlag")]
        public bool? activeFlag { get; set; }

        /// <summary>
        /// type
        /// </summary>
        /// <remarks>Represents the type of GL account. It is possible that at some point other types will be
        /// defined.  If an integration comes across a type it does not recognize, it should ignore
        /// it.</remarks>
        [XmlElement("type")]
        public string type { get; set; }

        /// <summary>
        /// financeSubType
        /// </summary>
        [XmlElement("financeSubType")]
        public FinanceSubType financeSubType { get; set; }

        /// <summary>
        /// sendToAllGLFlag
        /// </summary>
        /// <remarks>indicates that the GL account should be created in any
        /// configured accounting system that has
        /// "ConfigureGLChanges" capability enabled.</remarks>
        [XmlElement("sendToAllGLFlag")]
        public bool? sendToAllGLFlag { get; set; }

        /// <summary>
        /// defaultReportingName
        /// </summary>
        /// <remarks>Represents the recommended reporting name for the GL Account. Best effort should be made
        /// to create the account with the recommended name. If custom reporting names need to
        /// be supported for specific GL Interfaces in the future we may add additional fields or creatte a
        /// separate entity for storing these values.</remarks>
        [XmlElement("defaultReportingName")]
        public string defaultReportingName { get; set; }

        /// <summary>
        /// budgetedAmounts
        /// </summary>
        [XmlElement("budgetedAmounts")]
        public bool? budgetedAmounts { get; set; }

        /// <summary>
        /// Omitted when null, so an unset value is not written as false.
        /// </summary>
        public bool ShouldSerializebudgetedAmounts() {
            return budgetedAmounts.HasValue;
        }

    }
}
