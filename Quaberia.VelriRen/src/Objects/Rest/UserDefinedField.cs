namespace Quaberia.VelriRen.Objects.Rest
{
    using Newtonsoft.Json;
    using System;
    using System.Xml.Serialization;
    using Quaberia.VelriRen.Objects.Rest.References;

    #region UserDefinedField

    /// <summary>
    /// Quaberia.VelriRen.Objects.Rest.UserDefinedField.
    /// Object which represents VelriRen REST /system/userDefinedFields/ API endpoint.
    /// </summary>
    [RestApiResource("/system/userDefinedFields")]
    [XmlType("userDefinedField")]
    public class UserDefinedField : BaseVelriRenRestObject
    {
        #region Properties

        /// <summary>
        /// Gets or sets the podId.
        /// </summary>
        /// <value>The podId.</value>
        public int? podId { get; set; }

        /// <summary>
        /// Gets or sets the caption.
        /// </summary>
        /// <value>The caption.</value>
        public string caption { get; set; }

        /// <summary>
        /// Gets or sets the sequenceNumber.
        /// </summary>
        /// <value>The sequenceNumber.</value>
        public int? sequenceNumber { get; set; }

        /// <summary>
        /// Gets or sets the helpText.
        /// </summary>
        /// <value>The helpText.</value>
        public string helpText { get; set; }

        /// <summary>
        /// Gets or sets the fieldTypeIdentifier.
        /// </summary>
        /// <value>The fieldTypeIdentifier.</value>
        public CustomFieldTypeEnum? fieldTypeIdentifier { get; set; }

        /// <summary>
        /// Gets or sets the numberDecimals.
        /// </summary>
        /// <value>The numberDecimals.</value>
        public int? numberDecimals { get; set; }

        /// <summary>
        /// Gets or sets the entryTypeIdentifier.
        /// </summary>
        /// <value>The entryTypeIdentifier.</value>
        public CustomFieldEntryMethodEnum? entryTypeIdentifier { get; set; }

        /// <summary>
        /// Gets or sets the requiredFlag.
        /// </summary>
        /// <value>The requiredFlag.</value>
        public bool? requiredFlag { get; set; }

        /// <summary>
        /// Gets or sets the displayOnScreenFlag.
        /// </summary>
        /// <value>The displayOnScreenFlag.</value>
        public bool? displayOnScreenFlag { get; set; }

        /// <summary>
        /// Gets or sets the readOnlyFlag.
        /// </summary>
        /// <value>The readOnlyFlag.</value>
        public bool? readOnlyFlag { get; set; }

        /// <summary>
        /// Gets or sets the listViewFlag.
        /// </summary>
        /// <value>The listViewFlag.</value>
        public bool? listViewFlag { get; set; }

        /// <summary>
        /// Gets or sets the buttonUrl.
        /// </summary>
        /// <value>The buttonUrl.</value>
        public string buttonUrl { get; set; }

        /// <summary>
        /// Gets or sets the options.
        /// </summary>
        /// <value>The options.</value>
        public UserDefinedFieldOption[] options { get; set; }

        /// <summary>
        /// Gets or sets the businessUnitIds.
        /// </summary>
        /// <value>The businessUnitIds.</value>
        [XmlArrayItem("businessUnitId")]
        public int[] businessUnitIds { get; set; }

        /// <summary>
        /// Gets or sets the locationIds.
        /// </summary>
        /// <value>The locationIds.</value>
        [XmlArrayItem("locationId")]
        public int[] locationIds { get; set; }

        /// <summary>
        /// Gets or sets the addAllBusinessUnits.
        /// </summary>
        /// <value>The addAllBusinessUnits.</value>
        public bool? addAllBusinessUnits { get; set; }

        /// <summary>
        /// Gets or sets the removeAllBusinessUnits.
        /// </summary>
        /// <value>The removeAllBusinessUnits.</value>
        public bool? removeAllBusinessUnits { get; set; }

        /// <summary>
        /// Gets or sets the addAllLocations.
        /// </summary>
        /// <value>The addAllLocations.</value>
        public bool? addAllLocations { get; set; }

        /// <summary>
        /// Gets or sets the removeAllLocations.
        /// </summary>
        /// <value>The removeAllLocations.</value>
        public bool? removeAllLocations { get; set; }

        /// <summary>
        /// Gets or sets the dateCreated.
        /// </summary>
        /// <value>The dateCreated.</value>
        public DateTime? dateCreated { get; set; }

        #endregion
    }

    #endregion

    #region UserDefinedFieldOption

    /// <summary>
    /// Quaberia.VelriRen.Objects.Rest.UserDefinedFieldOption
    /// Object which represents an option for a user defined field.
    /// </summary>
    [XmlType("userDefinedFieldOption")]
    public class UserDefinedFieldOption
    {
        #region Properties

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>The id.</value>
        public int? id { get; set; }

        /// <summary>
        /// Gets or sets the optionValue.
        /// </summary>
        /// <value>The optionValue.</value>
        public string optionValue { get; set; }

        /// <summary>
        /// Gets or sets the defaultFlag.
        /// </summary>
        /// <value>The defaultFlag.</value>
        public bool? defaultFlag { get; set; }

        /// <summary>
        /// Gets or sets the inactiveFlag.
        /// </summary>
        /// <value>The inactiveFlag.</value>
        public bool? inactiveFlag { get; set; }

        /// <summary>
        /// Gets or sets the sortOrder.
        /// </summary>
        /// <value>The sortOrder.</value>
        public int? sortOrder { get; set; }

        #endregion
    }

    #endregion
}
