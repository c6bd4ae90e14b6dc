namespace Quaberia.Core.Interfaces
{
    using System;
    using System.Collections.Generic;
    using Quaberia.Core.Connections;

    /// <summary>
    /// Contract for the Connection Service which manages connections created within the Connection Manager
    /// </summary>
    public interface IConnectionService
    {
        /// <summary>
        /// Returns a the connection for a specified id
        /// </summary>
        /// <param name="connectionId">The connections id</param>
        /// <returns>A connection</returns>
        Connection GetConnection(Guid connectionId);

        /// <summary>
        /// Returns a list of connections
        /// </summary>
        /// <returns>The connections</returns>
        List<Connection> GetConnections(bool listMode = false);

        /// <summary>
        /// Returns a connection for a name and type
        /// </summary>
        /// <typeparam name="T">The type of connection to locate</typeparam>
        /// <param name="name">The name of the connection to locate</param>
        /// <returns>A connection</returns>
        T GetConnectionByNameAndType<T>(string name) where T : Connection;

        /// <summary>
        /// Returns a connection for a name and type
        /// </summary>
        /// <param name="name">The name of the connection to locate</param>
        /// <param name="type">The type of connection to locate</param>
        /// <returns>A connection</returns>
        Connection GetConnectionByNameAndType(string name, Type type);

        /// <summary>
        /// Returns a list of connections by type
        /// </summary>
        /// <typeparam name="T">The type of connections to return</typeparam>
        /// <returns>A list of connections</returns>
        List<Connection> GetConnectionsByType(Type connectionType, bool listMode = false);

        /// <summary>
        /// Generic form of GetConnectionsByType; listMode has the same meaning as in the Type
        /// overload.
        /// </summary>
        List<T> GetConnectionsByType<T>(bool listMode = false) where T : Connection;

        /// <summary>
        /// Returns list of connection ids by type
        /// </summary>
        /// <typeparam name="T">The type of connections to return</typeparam>
        /// <returns>A list of guids</returns>
        List<Guid> GetConnectionIdsByType(Type t);

        /// <summary>
        /// Returns the default connection name for a connected
        /// </summary>
        /// <typeparam name="T">The type of the connector</typeparam>
        /// <returns>The default connection</returns>
        T GetDefaultConnection<T>() where T : Connection;

        /// <summary>
        /// Id of the default connection for T, or null when T has none.
        /// </summary>
        Guid? GetDefaultConnectionId<T>() where T : Connection;

        /// <summary>
        /// Returns true if a remote is registered on this connector
        /// </summary>
        /// <param name="type">The type of connector</param>
        /// <returns></returns>
        bool DefaultConnectionExists(Type type);

        /// <summary>
        /// Returns true if the specified connection name exists
        /// </summary>
        /// <param name="name">The name of the connection to locate</param>
        /// <returns>True if the name already exists</returns>
        bool ConnectionNameExists(string name);

        /// <summary>
        /// Returns the default connection name for a the connection type
        /// </summary>
        /// <param name="connectionType">The type of the connection</param>
        /// <returns>The default connection</returns>
        string GetDefaultName(Type connectionType);

        /// <summary>
        /// Saves a connection
        /// </summary>
        void SaveConnection(Connection connection);

        /// <summary>
        /// Saves a list of connections
        /// </summary>
        /// <param name="connections">The connections to save</param>
        void SaveConnections(List<Connection> connections);

        /// <summary>
        /// Saves a connection, avoiding creating a duplicate
        /// </summary>
        Connection SaveConnectionAvoidingDuplicates(Connection connection);

        /// <summary>
        /// Deletes a connection
        /// </summary>
        /// <param name="id">The connections id</param>
        void DeleteConnection(Guid id);

        /// <summary>
        /// Deletes the list of connections with the specified ids
        /// </summary>
        /// <param name="ids">The connection ids to delete</param>
        void DeleteConnections(Guid[] ids);

        /// <summary>
        /// Imports a workflow from the specified file
        /// </summary>
        /// <param name="file">The file to import</param>
        void Import(string file);

        /// <summary>
        /// Exports the connections with the specified ids to a file
        /// </summary>
        /// <param name="ids">The connection ids</param>
        /// <param name="file">The file to export to</param>
        void Export(Guid[] ids, string file);

        /// <summary>
        /// Renames the specified connections
        /// </summary>
        /// <param name="id">The id of the connection that needs to be updated</param>
        /// <param name="name">The value to update the connection name to</param>
        bool RenameConnection(Guid id, string name);

        /// <summary>
        /// Finds and returns an instance of a remote of <typeparamref name="T"/>.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        T FindRemoteConnection<T>() where T : Connection, new();
    }
}
