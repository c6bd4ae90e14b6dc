/*
 * Declares three ways to obtain a connection (no argument, by identifier, or from a supplied
 * connection), each returning a success flag, the connection and an error message.
 */
using Quaberia.Core.Connections;

namespace Quaberia.XsltFunctions.Connectors.Interfaces
{
    public interface IXsltConnector<TConnection> where TConnection : Quaberia.Core.Connections.Connection, new()
    {
        (bool success, TConnection connection, string error) Connect();
        (bool success, TConnection connection, string error) Connect(string connectionIdentifier);
        (bool success, TConnection connection, string error) Connect(TConnection connection);
    }
}
