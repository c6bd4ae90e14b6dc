/*
 * Keeps a list of resolved assembly entries looked up by name, which an XML serializer can write
 * out. The string indexer returns the first entry whose Name matches, or null, and the name-based
 * members build on it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Quaberia.Core.AssemblyResolvers.Objects
{
    [XmlType("ResolvedAssemblyCache")]
    public class ResolvedAssemblyCache : List<ResolvedAssembly>
    {
        public void Add(string name)
        {
            if (!Contains(name))
            {
                Add(new ResolvedAssembly(name));
            }
            else
            {
                // Duplicates are rejected here, though Insert adds without this check.
                throw new System.Exception($"An item with the key, '{name}', already exists.");
            }
        }

        public bool Contains(string name)
        {
            return this[name] != null;
        }

        public int IndexOf(string name)
        {
            if(this[name] != null)
            {
                return IndexOf(this.Where(a => a.Name == name).First());
            }
            else
            {
                return -1;
            }
        }

        public void Insert(int index, string name)
        {
            Insert(index, new ResolvedAssembly(name));
        }

        /// <summary>
        /// A name that is not present is ignored.
        /// </summary>
        public void Remove(string name)
        {
            if (this[name] != null)
            {
                // Removal uses the first entry found by name.
                Remove(this[name]);
            }
        }

        public ResolvedAssembly this[string name]
        {
            get
            {
                // The comparison is ordinal and case-sensitive, so "Foo" and "foo" are separate
                // entries.
                return (this.Any(a => a.Name == name )) ? this.Where(a => a.Name == name).First() : null;
            }
        }
    }
}
