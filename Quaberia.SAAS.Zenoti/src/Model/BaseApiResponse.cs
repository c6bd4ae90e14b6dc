using System;
using Newtonsoft.Json;

namespace Quaberia.SAAS.Zenoti.Model
{
    /// <summary>
    /// Object model for BaseApiResponse.
    /// </summary>
    /// <typeparam name="T">The type of the Data returned in the response.</typeparam>
    public abstract class BaseApiResponse<T>
    {
        /// <summary>
        /// Data is ignored by JSON, so each subclass maps it onto its own list property.
        /// </summary>
        [JsonIgnore]
        public abstract T Data { get; }

        /// <summary>
        /// Bound by the default property name.
        /// </summary>
        public Error Error { get; set; }
    }
}
