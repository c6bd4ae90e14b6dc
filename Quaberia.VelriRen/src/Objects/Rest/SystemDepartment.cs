/*
 * Models a department from the system departments resource, holding just an identifier and a name.
 */
using Newtonsoft.Json;
using System.Xml.Serialization;

namespace Quaberia.VelriRen.Objects.Rest;

[RestApiResource("/system/departments")]
public class SystemDepartment : BaseVelriRenRestObject
{
    /// <summary>
    /// Both attributes keep lowercase names in JSON and XML while the C# properties stay
    /// PascalCase.
    /// </summary>
    [JsonProperty("identifier")]
    [XmlElement("identifier")]
    public string Identifier { get; set; }

    [JsonProperty("name")]
    [XmlElement("name")]
    public string Name { get; set; }
}
