namespace Quaberia.Core.Interfaces
{
    using System.Data.Common;
    using System.Data.SqlClient;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Client for the remote API.
    /// </summary>
    public interface IQuaberiaRestClient
    {

        /// <summary>
        /// Gets or sets a value indicating whether the result of API requests should be saved to a file in the local data directory.
        /// </summary>
        bool SaveAPIDataToFile { get; set; }
    }
}
