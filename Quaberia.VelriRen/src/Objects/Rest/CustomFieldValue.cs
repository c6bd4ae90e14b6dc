namespace Quaberia.VelriRen.Objects.Rest {
    using System.Xml.Serialization;

    /// <summary>
    /// Not derived from the base object, so it has no metadata, lookups or error.
    /// </summary>
    [XmlType("customField")]
    public class CustomFieldValue {

        /// <summary>
        /// id
        /// </summary>
        /// <remarks>Represents the unique id for this custom field.</remarks>
        public int? id { get; set; }

        /// <summary>
        /// caption
        /// </summary>
        /// <remarks>Caption of the field.</remarks>
        public string caption { get; set; }

        /// <summary>
        /// type
        /// </summary>
        /// <remarks>Type of the field(Text, Number, Checkbox, Selection).</remarks>
        public CustomFieldTypeEnum type { get; set; }

        /// <summary>
        /// entryMethod
        /// </summary>
        /// <remarks>Entry method of the field.</remarks>
        public CustomFieldEntryMethodEnum entryMethod { get; set; }

        /// <summary>
        /// numberOfDecimals
        /// </summary>
        /// <remarks>Number of decimals for the field.</remarks>
        public int? numberOfDecimals { get; set; }

        /// <summary>
        /// value
        /// </summary>
        /// <remarks>The value of the field.</remarks>
        public string value { get; set; }
    }
}
