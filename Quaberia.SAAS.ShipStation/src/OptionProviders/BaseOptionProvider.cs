using System.Data;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Log;
using Quaberia.SAAS.ShipStation.Client;

namespace Quaberia.SAAS.ShipStation.OptionProviders
{
    /// <summary>
    /// Base option provider.
    /// </summary>
    public abstract class BaseOptionProvider : IDynamicOptionProvider<ShipStationConnection>
    {
        /// <inheritdoc />
        public DataTable GetOptions(ShipStationConnection connection)
        {
            // The client is built with a NullLog, so option lookups for the editor write no log
            // entries. A new client is made on each call.
            return GetOptions(new ApiClient(connection, new NullLog()));
        }

        /// <summary>
        /// Generates the option data.
        /// </summary>
        /// <param name="client">API Client</param>
        /// <returns>Data table of options</returns>
        abstract protected DataTable GetOptions(ApiClient client);
    }
}
