using System;

namespace Quaberia.SAAS.Mintsoft.API.Model;

/// <summary>
/// Base for service records. An ID of 0 or less is left out when serializing, so new records carry
/// no ID.
/// </summary>
public abstract class BaseMintsoftObject
{
    public long ID { get; set; }
    public bool ShouldSerializeID()
    {
        return ID > 0;
    }
    public DateTime? LastUpdated { get; set; }
    public string LastUpdatedByUser { get; set; }
}
