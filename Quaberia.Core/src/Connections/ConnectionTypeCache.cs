/*
 * Loads a table of connection names and their types from an XML file and answers lookups on it.
 * Instance reads RunTime.ConnectionTypesFile, and ExternalInstance reads a fixed file under the
 * common application data folder; each is built lazily, once. Both constructors deserialize a
 * ConnectionTypes list and store it through that list's implicit conversion to a dictionary. As a
 * result, a duplicate name keeps its first entry, and a type that cannot be resolved is kept as a
 * null value, which the lookups below either skip or pass on.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Quaberia.Common.Serialization;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;

namespace Quaberia.Core.Connections
{
    public sealed class ConnectionTypeCache : IConnectionTypeCache
    {
        private readonly Dictionary<string, Type> _connectionTypeCache;

        #region Singleton
        /// <summary>
        /// Lazy&lt;T&gt; in its default thread-safe mode runs the factory once. If opening or
        /// reading the file throws, that exception surfaces on the first Instance access and is
        /// rethrown on every later one.
        /// </summary>
        private static readonly Lazy<ConnectionTypeCache> lazy = new Lazy<ConnectionTypeCache>(() => new ConnectionTypeCache());
        public static ConnectionTypeCache Instance
        {
            get { return lazy.Value; }
        }
        #endregion

        #region Singleton ExternalReader
        private static readonly Lazy<ConnectionTypeCache> externalLazy = new Lazy<ConnectionTypeCache>(() => new ConnectionTypeCache(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Quaberia Software", "Quaberia", "2.0", "Data", "connection_types.xml")));
        public static ConnectionTypeCache ExternalInstance
        {
            get { return externalLazy.Value; }
        }
        #endregion
        private ConnectionTypeCache()
        {
            using (var fs = File.OpenRead(RunTime.ConnectionTypesFile))
            {
                _connectionTypeCache = SerializeStreamHelper.Deserialize<ConnectionTypes>(fs, "ConnectionTypes", null);
            }
        }
        private ConnectionTypeCache(string file)
        {
            using (var fs = File.OpenRead(file))
            {
                _connectionTypeCache = SerializeStreamHelper.Deserialize<ConnectionTypes>(fs, "ConnectionTypes", null);
            }
        }

        public Dictionary<string, Type> GetConnectionTypes(bool includeHidden)
        {
            if (!includeHidden)
            {
                var hiddenConnectionTypes = new Dictionary<string, Type>();
                foreach (var key in _connectionTypeCache.Keys)
                {
                    // Null values come from names whose TypeName did not resolve. They are dropped
                    // here, whereas the includeHidden branch copies them through.
                    if (_connectionTypeCache[key] == null)
                    {
                        continue;
                    }
                    var attribute =
                        (ConnectionHiddenAttribute)
                            Attribute.GetCustomAttribute(_connectionTypeCache[key], typeof(ConnectionHiddenAttribute));
                    // A type counts as visible if it has no ConnectionHiddenAttribute or if its
                    // Hidden is false.
                    if (attribute == null || !attribute.Hidden)
                    {
                        hiddenConnectionTypes[key] = _connectionTypeCache[key];
                    }
                }
                return hiddenConnectionTypes;
            }
            else
            {
                return new Dictionary<string, Type>(_connectionTypeCache);
            }
        }

        public Type GetTypeByName(string name)
        {
            // A null name makes ContainsKey throw ArgumentNullException. An unknown name returns
            // null, and so does a known name whose type did not resolve.
            if (_connectionTypeCache.ContainsKey(name))
            {
                return _connectionTypeCache[name];
            }
            return null;
        }

        public Type GetTypeByFullName(string fullName)
        {
            // Scans the values linearly and returns the first type whose full name matches.
            return _connectionTypeCache.Values.FirstOrDefault(t => t != null && t.FullName == fullName);
        }

        public IEnumerable<string> GetNames()
        {
            return _connectionTypeCache.Keys;
        }

        /// <summary>
        /// Gets the types that can be assigned to the given type, not the type itself.
        /// </summary>
        /// <param name="connectionType">An interface or a class.</param>
        public IEnumerable<Type> GetDerivedConnectionTypes(Type connectionType)
        {
            // Both branches keep only concrete classes. For an interface they match implementers;
            // for a class, IsSubclassOf matches strict descendants, so the class itself is left
            // out. The query is deferred and runs again each time the result is enumerated.
            return connectionType.IsInterface
                ? _connectionTypeCache.Values.Where(
                type => type != null && type.IsClass && !type.IsAbstract && connectionType.IsAssignableFrom(type))
                : _connectionTypeCache.Values.Where(
                    type => type != null && type.IsClass && !type.IsAbstract && type.IsSubclassOf(connectionType));
        }
    }
}
