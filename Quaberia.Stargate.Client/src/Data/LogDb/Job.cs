/*
 * Mutable data holder with public get/set properties; every field except Id and RunType is
 * nullable, so unset values stay null.
 */
using System;

namespace Quaberia.Stargate.Client.Data.LogDb;

public class Job
{
    public int Id { get; set; }

    public string? WorkflowId { get; set; }

    public DateTime? StartDate { get; set; }

    public DateTime? EndDate { get; set; }

    public string? Result { get; set; }

    public byte RunType { get; set; }
    
    public string? ArchivePath { get; set; }
}
