namespace Quaberia.SAAS.WordPress.Client.Objects
{
    using Core.Objects;
    using Newtonsoft.Json;

    /// <summary>
    ///     Contains information about an error.
    /// </summary>
    public class Data
    {
        /// <summary>
        ///     The HTTP response status.
        /// </summary>
        public int? status { get; set; }

        /// <summary>
        ///     Additional information about the error.
        /// </summary>
        [JsonProperty("params")]
        [JsonConverter(typeof(ParameterConverter))]
        public SerializableDictionary<string, string> parameters { get; set; }
    }
}
