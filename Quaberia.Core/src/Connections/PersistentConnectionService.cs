/*
 * A process-wide registry of open persistent connections, keyed by connection Id and created
 * lazily as a single instance. Connections add themselves after opening and are looked up by Id.
 * Closing can target one Id, every connection of a type and its derived types, or everything.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace Quaberia.Core.Connections
{
    public class PersistentConnectionService : IPersistentConnectionService
    {
        private static readonly Lazy<PersistentConnectionService> lazyInstantiate =
            new Lazy<PersistentConnectionService>(() =>
                new PersistentConnectionService());
        public static PersistentConnectionService Instance => lazyInstantiate.Value;
        private Dictionary<Guid, PersistentConnection> _openConnections;

        private PersistentConnectionService()
        {
            _openConnections = new Dictionary<Guid, PersistentConnection>();
        }

        public void RegisterOpenConnection(PersistentConnection connection)
        {
            // Only open connections are accepted. Registering an Id again replaces the earlier
            // object.
            if (connection.IsOpen)
            {
                if (_openConnections.ContainsKey(connection.Id))
                {
                    _openConnections[connection.Id] = connection;
                }
                else
                {
                    _openConnections.Add(connection.Id, connection);
                }
            }
            else
            {
                throw new ArgumentException("Cannot register a connection that is not open");
            }
        }

        /// <summary>
        /// Returns null for an unknown Id. An entry closed by Id or by type stays in the registry,
        /// so the returned connection may no longer be open.
        /// </summary>
        public PersistentConnection GetOpenConnection(Guid connectionId)
        {
            if (_openConnections.ContainsKey(connectionId))
            {
                return _openConnections[connectionId];
            }

            return null;
        }

        /// <summary>
        /// With a type, it closes connections whose runtime type is that type or one listed as
        /// derived from it by ConnectionTypeCache, and leaves their entries in place. With null, it
        /// closes every connection and then empties the registry.
        /// </summary>
        public void CloseOpenConnections(ILog log, Type connectionType = null)
        {
            if (connectionType != null)
            {
                var derivedTypes = ConnectionTypeCache.Instance.GetDerivedConnectionTypes(connectionType);

                var connections = _openConnections.Values.Where(c => 
                    c.GetType() == connectionType 
                    || derivedTypes.Contains(c.GetType()));

                foreach (var connection in connections)
                {
                    CloseOpenConnection(connection.Id, log);
                }
            }
            else
            {
                foreach (var id in _openConnections.Keys)
                {
                    CloseOpenConnection(id, log);
                }

                _openConnections.Clear();
            }
        }

        /// <summary>
        /// Closes only if the connection is still open. An exception from Close is logged rather
        /// than thrown, so a loop over many connections goes on past one that fails.
        /// </summary>
        public void CloseOpenConnection(Guid connectionId, ILog log)
        {
            if (_openConnections.ContainsKey(connectionId))
            {
                var connection = _openConnections[connectionId];
                try
                {
                    if (connection.IsOpen)
                    {
                        log.Debug(
                            $"Closing the '{connection.Title}' connection",
                            LogLevelEnum.Task);
                        connection.Close();
                    }
                }
                catch(Exception ex)
                {
                    log.Error(
                        $"Failed to close the '{connection.Title}' connection",
                        ex);
                }
            }
        }
    }
}
