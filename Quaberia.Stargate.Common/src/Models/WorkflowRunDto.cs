using System;

namespace Quaberia.Stargate.Common.Models;

/// <summary>
/// Data transfer object representing a recorded run of a Stargate workflow.
/// </summary>
public record WorkflowRunDto(
    string RunId,
    string WorkflowId,
    string WorkflowName,
    DateTime StartedAt,
    DateTime? CompletedAt,
    string Status,
    int RecordsProcessed,
    string? ArchivePath = null
);
