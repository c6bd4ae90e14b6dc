/*
 * Mutable data holder for one log message; every field except Id is nullable, including the
 * optional Date and JobNumber.
 */
using System;

namespace Quaberia.Stargate.Client.Data.LogDb;

public class Log
{
    public int Id { get; set; }

    public string? WorkflowId { get; set; }

    public string? TaskId { get; set; }

    public string? LogType { get; set; }

    public DateTime? Date { get; set; }

    public int? JobNumber { get; set; }

    public string? Message { get; set; }
}
