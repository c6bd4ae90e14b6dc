namespace Quaberia.VelriRen.Objects.Rest {
    using System.Xml.Serialization;

    /// <summary>
    /// Used to get work type/role id and name.
    /// </summary>
    /// <remarks>It is used internally by system to make other calls related to details about selected work type/role.</remarks>
    public class WorkModel {

        /// <summary>
        /// id
        /// </summary>
        /// <remarks>The id of the selected work type/role.</remarks>
        [XmlElement("id")]
        public int? id { get; set; }

        /// <summary>
        /// name
        /// </summary>
        /// <remarks>The name of the selected work type/role.</remarks>
        [XmlElement("name")]
        public string name { get; set; }
    }
}
