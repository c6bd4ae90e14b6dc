namespace Quaberia.SAAS.WordPress.Client.Objects
{
    using System.Collections.Generic;
    using System.Xml.Serialization;
    using Core.Objects;
    using Newtonsoft.Json;

    /// <summary>
    ///     Contains the properties that are contained within all WordPress objects.
    /// </summary>
    public class BaseWordPressObject
    {
        /// <summary>
        ///     The id of the WordPress object.
        /// </summary>
        public int? id { get; set; }

        /// <summary>
        ///     The id of the record in another connection.
        /// </summary>
        [JsonIgnore]
        public string external_id { get; set; }

        /// <summary>
        ///     A list of errors that occured during the import.
        /// </summary>
        [XmlArrayItem("error")]
        [JsonIgnore]
        public List<Error> errors { get; set; }

        /// <summary>
        ///     The links returned as part of the response.
        /// </summary>
        [XmlIgnore]
        [JsonProperty("_links")]
        public SerializableDictionary<string, List<Link>> links { get; set; }

        /// <inheritdoc cref="BaseWordPressObject" />
        public BaseWordPressObject()
        {
            // Start with an empty list so import code can add errors without a null check;
            // ShouldSerializeerrors still leaves an empty list out of the output.
            errors = new List<Error>();
        }

        /// <summary>
        ///     Checks if the external id should be serialised.
        /// </summary>
        public bool ShouldSerializeexternal_id()
        {
            // An empty or null external id is left out of the XML output rather than written as an
            // empty element.
            return !string.IsNullOrEmpty(external_id);
        }

        /// <summary>
        ///     Checks if the errors should be serialsed to Json.
        /// </summary>
        public bool ShouldSerializeerrors()
        {
            // Errors are only written when at least one exists, so records that imported cleanly
            // carry no errors element in the success file.
            return errors != null && errors.Count > 0;
        }
    }
}
