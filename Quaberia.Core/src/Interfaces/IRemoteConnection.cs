/*
 * Connection exposing a resource string and a Refresh operation.
 */
namespace Quaberia.Core.Interfaces
{
    using Quaberia.Core.Connections;

    public interface IRemoteConnection
    {
        string Resource { get; }


        void Refresh();
    }
}
