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

    /// <summary>
    /// Whether the workflow's truth store maps a source record's external ID to this type under
    /// the profile given.
    /// </summary>
    public bool RecordExistsWithExternalId(string externalId, string profile) => Core.RunTime.Truth.RecordExistsWithExternalId(this, externalId, profile);

    public string GetInternalId(string externalId, string profile) => Core.RunTime.Truth.GetInternalId(this, externalId, profile);

    public void InsertRecord(string internalId, string externalId, string profile) => Core.RunTime.Truth.InsertRecord(this, internalId, externalId, profile);
}
