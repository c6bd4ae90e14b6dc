/*
 * Contract for an object with a non-nullable integer Id, an ExternalId, and Messages serialized to
 * XML as Message elements.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Quaberia.VelriRen.Interfaces
{
    public interface IVelriRenTruthObject
    {
        int Id { get; set; }
        string ExternalId { get; set; }
        [XmlArrayItem("Message")]
        List<string> Messages { get; set; }
    }
}
