using Newtonsoft.Json;
using System.Xml.Serialization;
using Quaberia.VelriRen.Objects.Rest.References;

namespace Quaberia.VelriRen.Objects.Rest;

/// <summary>
/// Maps to project/statuses. The PascalCase properties carry explicit JSON and XML names, so
/// renaming a C# property does not change the wire format. The statusIndicator field is read into
/// ProjectStatusIndicator. ProjectStatusIndicator is created at construction, so it is never null
/// on a new instance and is serialised as an object even when empty, unless the payload being read
/// sets it to null.
/// </summary>
[RestApiResource("project/statuses")]
public class ProjectStatus : BaseVelriRenRestObject
{
    /// <summary>
    /// The ProjectStatus object's name field
    /// </summary>
    [XmlElement("name")]
    [JsonProperty("name")]
    public string Name { get; set; }

    /// <summary>
    /// The ProjectStatus object's sortOrder field
    /// </summary>
    [XmlElement("sortOrder")]
    [JsonProperty("sortOrder")]
    public int? SortOrder { get; set; }

    /// <summary>
    /// The ProjectStatus object's defaultFlag field
    /// </summary>
    [XmlElement("defaultFlag")]
    [JsonProperty("defaultFlag")]
    public bool? DefaultFlag { get; set; }

    /// <summary>
    /// The ProjectStatus object's closedFlag field
    /// </summary>
    [XmlElement("closedFlag")]
    [JsonProperty("closedFlag")]
    public bool? ClosedFlag { get; set; }

    /// <summary>
    /// The ProjectStatus object's inactiveFlag field
    /// </summary>
    [XmlElement("inactiveFlag")]
    [JsonProperty("inactiveFlag")]
    public bool? InactiveFlag { get; set; }

    /// <summary>
    /// The ProjectStatus object's sentFlag field
    /// </summary>
    [XmlElement("sentFlag")]
    [JsonProperty("sentFlag")]
    public bool? SentFlag { get; set; }

    /// <summary>
    /// The ProjectStatus object's customStatusIndicatorName field
    /// </summary>
    [XmlElement("customStatusIndicatorName")]
    [JsonProperty("customStatusIndicatorName")]
    public string CustomStatusIndicatorName { get; set; }

    /// <summary>
    /// The ProjectStatus object's statusIndicator field
    /// </summary>
    [XmlElement("statusIndicator")]
    [JsonProperty("statusIndicator")]
    public ProjectStatusIndicator ProjectStatusIndicator { get; set; } = new ProjectStatusIndicator();
}
/// <summary>
/// An empty subclass, so the status indicator has its own reference type while keeping every
/// BaseReference member.
/// </summary>
public class ProjectStatusIndicator : BaseReference
{
}
