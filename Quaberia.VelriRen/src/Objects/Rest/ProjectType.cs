using Newtonsoft.Json;
using System.Xml.Serialization;

namespace Quaberia.VelriRen.Objects.Rest;

/// <summary>
/// Maps to project/projectTypes. IntegrationReference travels as integrationXRef in both JSON and
/// XML, so the C# name and the wire name differ on purpose.
/// </summary>
[RestApiResource("project/projectTypes")]
public class ProjectType : BaseVelriRenRestObject
{
    /// <summary>
    /// The project type's name.
    /// </summary>
    [XmlElement("name")]
    [JsonProperty("name")]
    public string Name { get; set; }

    /// <summary>
    /// Set to TRUE when this project type is a company's default type.
    /// </summary>
    [XmlElement("defaultFlag")]
    [JsonProperty("defaultFlag")]
    public bool? DefaultFlag { get; set; }

    /// <summary>
    /// Set to TRUE when this project type is inactive.
    /// </summary>
    [XmlElement("inactiveFlag")]
    [JsonProperty("inactiveFlag")]
    public bool? InactiveFlag { get; set; }

    /// <summary>
    /// The ID used to track and correlate this ProjectType to other records in your VelriRen system.
    /// </summary>
    [XmlElement("integrationXRef")]
    [JsonProperty("integrationXRef")]
    public string IntegrationReference { get; set; }
}
