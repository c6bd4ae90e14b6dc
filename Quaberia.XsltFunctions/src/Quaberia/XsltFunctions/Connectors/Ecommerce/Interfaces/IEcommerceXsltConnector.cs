/*
 * Declares an export contract that fetches a resource over a typed connection and returns a
 * success flag, the data and an error message.
 */
using Quaberia.Core.Connections;
using Quaberia.Core.Objects;
using Quaberia.XsltFunctions.Connectors.Interfaces;

namespace Quaberia.XsltFunctions.Connectors.Ecommerce.Interfaces
{
    public interface IEcommerceXsltConnector<TConnection> where TConnection : Quaberia.Core.Connections.Connection, new()
    {
        (bool success, TData data, string error) Export<TData>(TConnection connection, string resource) where TData : new();
    }
}
