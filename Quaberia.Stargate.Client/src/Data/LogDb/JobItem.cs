/*
 * Mutable data holder of settable properties; task name, dates, result and the in, out and error
 * counts may be null, whereas JobNumber, TaskId and TaskType are declared non-nullable.
 */
using System;

namespace Quaberia.Stargate.Client.Data.LogDb;

public class JobItem
{
    public int Id { get; set; }

    public int JobNumber { get; set; }

    public string? TaskName { get; set; }

    public DateTime? StartDate { get; set; }

    public DateTime? EndDate { get; set; }

    public string? Result { get; set; }

    public int? InCount { get; set; }

    public int? OutCount { get; set; }

    public int? ErrorCount { get; set; }

    public string TaskId { get; set; }

    public string TaskType { get; set; }
}
