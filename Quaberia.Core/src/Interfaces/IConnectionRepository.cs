/*
 * Storage contract for serialized connection records. Records are looked up by id, name, type or
 * default status, and changed through insert, delete and update, which are separate calls from
 * SubmitChanges.
 */
namespace Quaberia.Core.Interfaces
{
    using System.Collections.Generic;
    using Quaberia.Core.Database;

    public interface IConnectionRepository
    {
        SerializedConnection GetConnectionById(string id);
        SerializedConnection GetConnectionByNameAndType(string name, string type);
        IEnumerable<SerializedConnection> GetAllConnections();
        /// <summary>
        /// Takes several type names at once, unlike GetConnectionIdsByType, which takes one.
        /// </summary>
        IEnumerable<SerializedConnection> GetConnectionsByType(IEnumerable<string> types);
        IEnumerable<SerializedConnection> GetConnectionsByName(string name);
        SerializedConnection GetDefaultConnection(string type);
        /// <summary>
        /// Returns a sequence, where GetDefaultConnection returns one record, so a type can yield
        /// several defaults here.
        /// </summary>
        IEnumerable<SerializedConnection> GetDefaultConnections(string type);
        /// <summary>
        /// Returns only the ids, as strings, for a single type name.
        /// </summary>
        IEnumerable<string> GetConnectionIdsByType(string type);
        void InsertConnection(SerializedConnection connection);
        void DeleteConnection(SerializedConnection connection);
        void UpdateConnection(SerializedConnection connection);

        void SubmitChanges();

        /// <summary>
        /// Get the remote config for a connection of type
        /// </summary>
        /// <param name="type">The type of then connection to return</param>
        SerializedConnection GetRemoteConnection(string type);
    }
}
