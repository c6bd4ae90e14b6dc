namespace Quaberia.Core.Interfaces
{
    using System;
    using System.Collections.Generic;
    using System.Security.Cryptography.X509Certificates;
    using Quaberia.Core.Connections;

    /// <summary>
    /// Contract for a cache of connection types
    /// </summary>
    public interface IConnectionTypeCache
    {
        /// <summary>
        /// Returns all of the connection types and their corresponding names
        /// </summary>
        /// <param name="includeHidden">Include hidden types</param>
        /// <returns>The cached types</returns>
        Dictionary<string, Type> GetConnectionTypes(bool includeHidden);

        /// <summary>
        /// Returns the connection type for a specified name
        /// </summary>
        /// <param name="name">The type name</param>
        /// <returns>The type</returns>
        Type GetTypeByName(string name);

        /// <summary>
        /// Returns the connection type for a specified name
        /// </summary>
        /// <param name="fullName">The type full name</param>
        /// <returns>The type</returns>
        Type GetTypeByFullName(string fullName);

        /// <summary>
        /// Returns the known names for connections
        /// </summary>
        /// <returns>The connection names</returns>
        IEnumerable<string> GetNames();

        /// <summary>
        /// Returns the derived connection types
        /// </summary>
        /// <param name="connectionType">The type of connection</param>
        /// <returns>The derived types</returns>
        IEnumerable<Type> GetDerivedConnectionTypes(Type connectionType);
    }
}
