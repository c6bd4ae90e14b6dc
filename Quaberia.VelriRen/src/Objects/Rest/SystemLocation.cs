namespace Quaberia.VelriRen.Objects.Rest
{
    using Newtonsoft.Json;
    using System.Xml;
    using System.Xml.Serialization;
    using Quaberia.VelriRen.Objects.Rest.References;

    #region SystemLocation

    /// <summary>
    /// Quaberia.VelriRen.Objects.Rest.SystemLocation.
    /// Object which represents VelriRen REST /system/locations/ API endpoint.
    /// </summary>
    [RestApiResource("/system/locations")]
    public class SystemLocation : BaseVelriRenRestObject
    {
        #region Properties

        /// <summary>
        /// Gets or sets the ownerLevelId.
        /// </summary>
        /// <value>The ownerLevelId.</value>
        [JsonProperty("ownerLevelId")]
        [XmlElement("ownerLevelId")]
        public int? OwnerLevelId { get; set; }

        /// <summary>
        /// Gets or sets the structureLevel.
        /// </summary>
        /// <value>The structureLevel.</value>
        [JsonProperty("structureLevel")]
        [XmlElement("structureLevel")]
        public BaseReference StructureLevel { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        [JsonProperty("name")]
        [XmlElement("name")]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the manager.
        /// </summary>
        /// <value>The manager.</value>
        [JsonProperty("manager")]
        [XmlElement("manager")]
        public MemberReference Manager { get; set; }

        /// <summary>
        /// Gets or sets the reportsTo.
        /// </summary>
        /// <value>The reportsTo.</value>
        [JsonProperty("reportsTo")]
        [XmlElement("reportsTo")]
        public SystemLocationReference ReportsTo { get; set; }

        /// <summary>
        /// Gets or sets the salesRep.
        /// </summary>
        /// <value>The salesRep.</value>
        [JsonProperty("salesRep")]
        [XmlElement("salesRep")]
        public string SalesRep { get; set; }

        /// <summary>
        /// Gets or sets the timeZoneSetup.
        /// </summary>
        /// <value>The timeZoneSetup.</value>
        [JsonProperty("timeZoneSetup")]
        [XmlElement("timeZoneSetup")]
        public TimeZoneReference TimeZoneSetup { get; set; }

        /// <summary>
        /// Gets or sets the calendar.
        /// </summary>
        /// <value>The calendar.</value>
        [JsonProperty("calendar")]
        [XmlElement("calendar")]
        public BaseReference Calendar { get; set; }

        /// <summary>
        /// Gets or sets the overrideAddressLine1.
        /// </summary>
        /// <value>The overrideAddressLine1.</value>
        [JsonProperty("overrideAddressLine1")]
        [XmlElement("overrideAddressLine1")]
        public string OverrideAddressLine1 { get; set; }

        /// <summary>
        /// Gets or sets the overrideAddressLine2.
        /// </summary>
        /// <value>The overrideAddressLine2.</value>
        [JsonProperty("overrideAddressLine2")]
        [XmlElement("overrideAddressLine2")]
        public string OverrideAddressLine2 { get; set; }

        /// <summary>
        /// Gets or sets the overrideCity.
        /// </summary>
        /// <value>The overrideCity.</value>
        [JsonProperty("overrideCity")]
        [XmlElement("overrideCity")]
        public string OverrideCity { get; set; }

        /// <summary>
        /// Gets or sets the overrideState.
        /// </summary>
        /// <value>The overrideState.</value>
        [JsonProperty("overrideState")]
        [XmlElement("overrideState")]
        public string OverrideState { get; set; }

        /// <summary>
        /// Gets or sets the overrideZip.
        /// </summary>
        /// <value>The overrideZip.</value>
        [JsonProperty("overrideZip")]
        [XmlElement("overrideZip")]
        public string OverrideZip { get; set; }

        /// <summary>
        /// Gets or sets the overrideCountry.
        /// </summary>
        /// <value>The overrideCountry.</value>
        [JsonProperty("overrideCountry")]
        [XmlElement("overrideCountry")]
        public CountryReference OverrideCountry { get; set; }

        /// <summary>
        /// Gets or sets the overridePhoneNumber.
        /// </summary>
        /// <value>The overridePhoneNumber.</value>
        [JsonProperty("overridePhoneNumber")]
        [XmlElement("overridePhoneNumber")]
        public string OverridePhoneNumber { get; set; }

        /// <summary>
        /// Gets or sets the overrideFaxNumber.
        /// </summary>
        /// <value>The overrideFaxNumber.</value>
        [JsonProperty("overrideFaxNumber")]
        [XmlElement("overrideFaxNumber")]
        public string OverrideFaxNumber { get; set; }

        /// <summary>
        /// Gets or sets the owaUrl.
        /// </summary>
        /// <value>The owaUrl.</value>
        [JsonProperty("owaUrl")]
        [XmlElement("owaUrl")]
        public string OwaUrl { get; set; }

        /// <summary>
        /// Gets or sets the payrollXref.
        /// </summary>
        /// <value>The payrollXref.</value>
        [JsonProperty("payrollXref")]
        [XmlElement("payrollXref")]
        public string PayrollXref { get; set; }

        /// <summary>
        /// Gets or sets the locationFlag.
        /// </summary>
        /// <value>The locationFlag.</value>
        [JsonProperty("locationFlag")]
        [XmlElement("locationFlag")]
        public bool? LocationFlag { get; set; }

        /// <summary>
        /// Gets or sets the clientFlag.
        /// </summary>
        /// <value>The clientFlag.</value>
        [JsonProperty("clientFlag")]
        [XmlElement("clientFlag")]
        public bool? ClientFlag { get; set; }

        /// <summary>
        /// Gets or sets the workRoleIds.
        /// </summary>
        /// <value>The workRoleIds.</value>
        [JsonProperty("workRoleIds")]
        [XmlArray("workRoleIds")]
        [XmlArrayItem("workRoleId")]
        public int[] WorkRoleIds { get; set; }

        /// <summary>
        /// Gets or sets the departmentIds.
        /// </summary>
        /// <value>The departmentIds.</value>
        [JsonProperty("departmentIds")]
        [XmlArray("departmentIds")]
        [XmlArrayItem("departmentId")]
        public int[] DepartmentIds { get; set; }

        #endregion
    }

    #endregion
}
