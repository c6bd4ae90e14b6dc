using System.Collections.Generic;

namespace Quaberia.SAAS.ShipStation.Client
{
    /// <summary>
    /// Api response with paging information
    /// </summary>
    public abstract class ApiPagedResponse<T> where T : Model.Record
    {
        /// <summary>
        /// Gets or Sets Results
        /// </summary>
        public abstract IList<T> Results { get; set; }

        /// <summary>
        /// Gets or Sets Total
        /// </summary>
        public int Total { get; set; }

        /// <summary>
        /// Gets or Sets Page
        /// </summary>
        public int Page { get; set; }

        /// <summary>
        /// Gets or Sets Pages
        /// </summary>
        public int Pages { get; set; }
    }
}
