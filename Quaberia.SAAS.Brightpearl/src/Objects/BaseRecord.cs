/*
 * Base for records that carry a list of errors, an external id and created and updated timestamps.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Quaberia.SAAS.Brightpearl.Objects;

public class BaseRecord
{
    public BaseRecord()
    {
        errors = new List<error>();
    }

    [JsonIgnore]
    public List<error> errors { get; set; }
    /// <summary>
    /// XmlSerializer and Json.NET both honour the ShouldSerialize&lt;Property&gt; convention, so
    /// errors is written only when the list is non-null and holds at least one entry.
    /// </summary>
    public bool ShouldSerializeerrors()
    {
        return errors != null && errors.Count > 0;
    }

    [JsonIgnore]
    public string externalId { get; set; }
    public bool ShouldSerializeexternal_id()
    {
        return !string.IsNullOrEmpty(externalId);
    }

    public DateTime? createdOn { get; set; }
    public DateTime? updatedOn { get; set; }
}
