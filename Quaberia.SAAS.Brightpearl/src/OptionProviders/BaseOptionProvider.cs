/*
 * Base for providers that fill option lists from Brightpearl. GetOptions connects with the given
 * connection and passes the client to the subclass's GetOptionData, returning the table it builds.
 */
using System.Data;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Log;
using Quaberia.SAAS.Brightpearl.Client;
using Quaberia.SAAS.Brightpearl.Objects;

namespace Quaberia.SAAS.Brightpearl.OptionProviders;

public abstract class BaseOptionProvider : IDynamicOptionProvider<BrightPearlConnection>
{
    public DataTable GetOptions(BrightPearlConnection connection)
    {
        // The log service is disposed after the table is built. Connect throws ConnectionException
        // when the account code or token is empty.
        using (LogService log = new LogService())
        {
            BrightpearlApiClient apiClient = connection.Connect(log);
            return GetOptionData(apiClient);
        }
    }

    protected abstract DataTable GetOptionData(BrightpearlApiClient apiClient);
}
