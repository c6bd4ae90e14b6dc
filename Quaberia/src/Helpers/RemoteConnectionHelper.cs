/*
 * Refreshes the SMTP remote connection. If the connection service finds a stored connection, that
 * one is refreshed; otherwise a new SmtpRemoteConnection is refreshed. The service is disposed
 * afterwards.
 */
using Quaberia.Core.Connections;
using Quaberia.Core.Database;
using Quaberia.Core.Helpers;
using Quaberia.Internet.Email.Objects;

namespace Quaberia.App.Helpers
{
    internal static class RemoteConnectionHelper
    {
        internal static void RefreshRemoteConnections()
        {
            using (var connectionService = new ConnectionService())
            {
                var smtpConnection = connectionService.FindRemoteConnection<SmtpRemoteConnection>();
                if (smtpConnection == null)
                {
                    new SmtpRemoteConnection().Refresh();
                }
                else
                {
                    smtpConnection.Refresh();
                }
            }
        }
    }
}
