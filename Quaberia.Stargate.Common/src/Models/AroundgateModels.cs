/*
 * Immutable records carry workflow data with no behavior of their own. WorkflowDetailDto holds a
 * tree of WorkflowTaskNode records, each with its own properties, while WorkflowDto is the flat
 * summary without tasks.
 */
using System;
using System.Collections.Generic;

namespace Quaberia.Stargate.Common.Models;

/// <summary>
/// TruthDto — columns WorkflowId, WorkflowName, Type, InternalId, ExternalId, Collection, Created, Modified.
/// </summary>
public record TruthDto(
    string? WorkflowId,
    string? WorkflowName,
    string? Type,
    string? InternalId,
    string? ExternalId,
    string? Collection,
    DateTime? Created,
    DateTime? Modified
);

/// <summary>
/// WorkflowDetailDto — WorkflowTaskNode tree + TaskPropertyDto sensitivity flag.
/// </summary>
public record WorkflowDetailDto(
    string? Id,
    string? Name,
    int TaskCount,
    DateTime? LastRan,
    string? LastResult,
    List<WorkflowTaskNode> Tasks
);

/// <summary>
/// A node nests further nodes through Children, so one task tree can go to any depth.
/// </summary>
public record WorkflowTaskNode(
    string? Name,
    string? TaskType,
    bool Enabled,
    bool BreakOnFailure,
    string? LastResult,
    List<WorkflowTaskNode> Children,
    List<TaskPropertyDto> Properties
);

/// <summary>
/// IsSensitive is only a flag, and the record stores Value as given.
/// </summary>
public record TaskPropertyDto(
    string? Name,
    string? Value,
    bool IsSensitive
);

/// <summary>
/// Same first five members as WorkflowDetailDto, minus the Tasks list.
/// </summary>
public record WorkflowDto(
    string? Id,
    string? Name,
    int TaskCount,
    DateTime? LastRan,
    string? LastResult
);
