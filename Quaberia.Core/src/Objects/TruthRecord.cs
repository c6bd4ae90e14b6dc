/*
 * Holds a stored object's identity and metadata in a form XmlSerializer can write, with Id,
 * InternalId and ExternalId as attributes and the other fields as elements. The live object sits
 * in ObjectInstance, which is left out of XML and hidden from property grids. Type reports an
 * explicitly set string if there is one, and otherwise the runtime full name of ObjectInstance. A
 * record built from an object therefore describes its type without Type being set, while a
 * deserialized record has no instance and relies on the stored string. Created and Modified
 * default to local time when the record is constructed.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Quaberia.Core.Objects
{
    /// <summary>
    /// Truth record
    /// </summary>
    [Serializable]
    public class TruthRecord
    {
        /// <summary>
        /// Id
        /// </summary>
        [XmlAttribute]
        public int Id { get; set; }

        /// <summary>
        /// Profile
        /// </summary>
        [XmlElement]
        public string Profile { get; set; } = null;

        /// <summary>
        /// Internal Id
        /// </summary>
        [XmlAttribute]
        public string InternalId { get; set; } = null;

        /// <summary>
        /// External Id
        /// </summary>
        [XmlAttribute]
        public string ExternalId { get; set; } = null;

        /// <summary>
        /// Hash
        /// </summary>
        [XmlElement]
        public int? Hash { get; set; } = null;

        /// <summary>
        /// Created
        /// </summary>
        [XmlElement]
        public DateTime Created { get; set; } = DateTime.Now;

        /// <summary>
        /// Last Modified
        /// </summary>
        [XmlElement]
        public DateTime Modified { get; set; } = DateTime.Now;

        /// <summary>
        /// Purge amount
        /// </summary>
        [XmlElement]
        public short? Purge { get; set; } = null;

        /// <summary>
        /// Collection holder
        /// </summary>
        [XmlElement]
        public string Collection { get; set; } = null;

        /// <summary>
        /// Object Instance
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        public object ObjectInstance { get; set; } = null;

        /// <summary>
        /// Type
        /// </summary>
        private string _type = null;

        /// <summary>
        /// Type
        /// </summary>
        [XmlElement]
        public string Type
        {
            // A null, empty or whitespace _type counts as unset. For example, with no Type set and
            // a string instance this returns "System.String", and with neither set it returns
            // null.
            get => string.IsNullOrWhiteSpace(_type) ? ObjectInstance?.GetType()?.FullName : _type;
            // The value is stored as given, so setting whitespace brings back the fallback on the
            // next read.
            set => _type = value;
        }

        /// <summary>
        /// Initializes a new instance of <see cref="TruthRecord"/>
        /// </summary>
        /// <param name="objectInstance">The object instance being saved</param>
        public TruthRecord(object objectInstance) : this()
        {
            // The object is kept only in memory, and Type is derived from it until a value is set.
            ObjectInstance = objectInstance;
        }

        /// <summary>
        /// Initializes a new instance of <see cref="TruthRecord"/>
        /// </summary>
        public TruthRecord()
        {
        }

        /// <summary>
        /// Returns a <see cref="string" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="string" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            List<string> parts = new List<string>();
            // The instance's short type Name, for example "String", is preferred over the Type
            // property, which would give the full name.
            var type = ObjectInstance?.GetType();
            if (type != null)
            {
                parts.Add($"Type: {type.Name}");
            }
            else { 
                // Without an instance, the Type string is added with no label. If it is null,
                // string.Join treats it as empty, so with only InternalId "7" set the result is ",
                // Internal Id: 7".
                parts.Add(Type);
            }
            // Null or empty ids are left out of the description.
            if (!string.IsNullOrEmpty(InternalId))
            {
                parts.Add($"Internal Id: {InternalId}");
            }
            if (!string.IsNullOrEmpty(ExternalId))
            {
                parts.Add($"External Id: {ExternalId}");
            }
            // Parts are joined with a comma and a space, for example "Type: String, Internal Id:
            // 7, External Id: X1".
            return string.Join(", ", parts);
        }
    }
}
