using System.Collections.Generic;

namespace Quaberia.SAAS.ShipStation.Client
{
    /// <summary>
    /// Contains information about success or failure for a list of calls
    /// </summary>
    /// <typeparam name="T"></typeparam>
    internal class ApiCreateResponse<T>
    {
        /// <summary>
        /// Gets or Sets HasErrors
        /// </summary>
        public bool? HasErrors { get; set; }

        /// <summary>
        /// Gets or Sets Results
        /// </summary>
        public IList<T> Results { get; set; } = new List<T>();
    }
}
