/*
 * Holds an assembly name that XML serialization writes as an attribute, with a parameterless
 * constructor for deserialization.
 */
using System.Xml.Serialization;

namespace Quaberia.Core.AssemblyResolvers.Objects
{
    public class ResolvedAssembly
    {
        public ResolvedAssembly() { }
        public ResolvedAssembly(string name)
        {
            this.Name = name;
        }

        [XmlAttribute]
        public string Name { get; set; }
    }
}
