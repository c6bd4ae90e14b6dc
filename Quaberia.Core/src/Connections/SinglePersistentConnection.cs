/*
 * Before opening, closes every open registered connection of this runtime type or a type derived
 * from it, so each new open replaces earlier ones.
 */
namespace Quaberia.Core.Connections
{
    using Quaberia.Core.Interfaces;
    using Quaberia.Core.Objects;

    public abstract class SinglePersistentConnection : PersistentConnection
    {
        internal override void BeforeOpen(IPersistentConnectionService service, ILog log)
        {
            service.CloseOpenConnections(log, GetType());
        }
    }
}
