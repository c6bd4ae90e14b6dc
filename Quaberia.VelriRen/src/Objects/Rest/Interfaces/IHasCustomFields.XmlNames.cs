/*
 * Marks records that carry a list of custom field values.
 */
namespace Quaberia.VelriRen.Objects.Rest.Interfaces {
    using System.Collections.Generic;
    using System.Xml.Serialization;

    public interface IHasCustomFields {

        /// <summary>
        /// The implementing classes shown also put XmlArrayItem("customField") on their own
        /// properties.
        /// </summary>
        [XmlArray("customFields")]
        [XmlArrayItem("customField")]
        List<CustomFieldValue> customFields { get; set; }
    }
}
