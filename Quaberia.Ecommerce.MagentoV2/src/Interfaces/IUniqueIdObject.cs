using Newtonsoft.Json;
using System.Xml.Serialization;

namespace Quaberia.Ecommerce.MagentoV2.Interfaces
{
    /// <summary>
    /// unique_id is excluded from both XML and JSON output.
    /// </summary>
    public interface IUniqueIdObject
    {
        [XmlIgnore, JsonIgnore]
        string unique_id { get; set; }
    }
}
