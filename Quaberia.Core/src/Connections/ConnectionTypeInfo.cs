/*
 * Holds the serialized name and type-name pairs for connection types, and converts the list into
 * the name-to-type dictionary that ConnectionTypeCache stores.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Quaberia.Core.Connections
{
    public class ConnectionTypeInfo
    {
        public string Name { get; set; }
        public string TypeName { get; set; }

        [XmlIgnore]
        public Type Type
        {
            // Resolved on every read with Type.GetType, which returns null for a name it cannot
            // find.
            get { return !string.IsNullOrEmpty(TypeName) ? Type.GetType(TypeName) : null; }
        }
    }

    public class ConnectionTypes : List<ConnectionTypeInfo>
    {
        public ConnectionTypeInfo this[string name]
        {
            get
            {
                // Returns null when no entry has the name; Single throws if two entries share it.
                return this.Any(ct => ct.Name == name) ? this.Single(ct => ct.Name == name) : null;
            }
        }

        public static implicit operator Dictionary<string, Type>(ConnectionTypes connectionTypes)
        {
            var dictionary = new Dictionary<string, Type>();
            foreach (var connectionType in connectionTypes)
            {
                // The first entry for a name wins, and later duplicates are skipped instead of
                // throwing.
                if (!dictionary.ContainsKey(connectionType.Name))
                {
                    dictionary.Add(connectionType.Name, connectionType.Type);
                }
            }
            return dictionary;
        }
    }
}
