namespace Quaberia.Core.Interfaces
{
    using System;
    using Quaberia.Core.Connections;

    /// <summary>
    /// Tracks connections that stay open across tasks so they can be reused and closed later.
    /// </summary>
    public interface IPersistentConnectionService
    {
        /// <summary>
        /// Registers an open connection
        /// </summary>
        /// <param name="connection">The connection to register</param>
        void RegisterOpenConnection(PersistentConnection connection);

        /// <summary>
        /// Returns an open connection (if exists)
        /// </summary>
        /// <param name="connectionId">The id of the connection</param>
        /// <returns>The connection</returns>
        PersistentConnection GetOpenConnection(Guid connectionId);

        /// <summary>
        /// Closes all open connection or connection of a specific type
        /// </summary>
        /// <param name="log"></param>
        /// <param name="connectionType">If null, all connections should be closed, else only connections of specified type should be closed.</param>
        void CloseOpenConnections(ILog log, Type connectionType = null);

        /// <summary>
        /// Closes a specified connection
        /// </summary>
        /// <param name="connectionId">The id of the connection to close</param>
        /// <param name="log"></param>
        void CloseOpenConnection(Guid connectionId, ILog log);
    }
}
