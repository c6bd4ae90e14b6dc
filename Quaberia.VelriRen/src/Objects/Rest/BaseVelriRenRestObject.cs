namespace Quaberia.VelriRen.Objects.Rest {
    using Newtonsoft.Json;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Serialization;
    using Quaberia.VelriRen.Objects.Rest.AdditionalData;
    using Quaberia.VelriRen.Objects.Rest.Attributes;
    using Quaberia.VelriRen.Objects.Rest.Interfaces;
    using Quaberia.VelriRen.RestApiClient;

    /// <summary>
    /// Defines the properties available to all VelriRen objects via the VelriRen API.
    /// </summary>
    public class BaseVelriRenRestObject : Object, IHasIdentifier, IHasErrorResponse, ISupportRecordLookup {

        /// <summary>
        /// id
        /// </summary>
        /// <remarks>Represents the unique identifier for the object. It cannot be edited.</remarks>
        [ReadOnly]
        public int? id { get; set; }

        /// <summary>
        /// externalId
        /// </summary>
        /// <remarks>Represents external identifier for the object. This value can be set on resources that are created via POST.</remarks>
        [JsonIgnore]
        public string externalId { get; set; }

        /// <summary>
        /// Contains the metadata for this object. (created, updated, etc)
        /// </summary>
        [ReadOnly]
        public MetaData _info { get; set; }

        /// <summary>
        /// Represents the error response if an issue occurs while using the VelriRen API.
        /// </summary>
        [JsonIgnore]
        public ErrorResponse error { get; set; }

        /// <summary>
        /// Determines if error is serialized while serializing the XML.
        /// </summary>
        /// <returns></returns>
        public bool ShouldSerializeerror() {
            // The error element is written to XML only when an error was recorded; a null error
            // leaves it out entirely.
            return error != null;
        }

        /// <summary>
        /// Represents a list of LookupResult items if a Query was performed with lookups=true.
        /// </summary>
        [JsonIgnore]
        [XmlArray("lookups")]
        [XmlArrayItem("lookup")]
        public List<Lookup> Lookups { get; set; }

    }
}
