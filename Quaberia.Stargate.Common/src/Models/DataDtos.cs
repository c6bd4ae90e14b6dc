namespace Quaberia.Stargate.Common.Models;

/// <summary>
/// A stored connection; TypeName is the friendly name made from its type.
/// </summary>
public record ConnectionDto(
    string? Id,
    string Title,
    string Type,
    string TypeName,
    bool IsDefault);

/// <summary>
/// ConnectionDto with the properties read from the stored connection XML.
/// </summary>
public record ConnectionDetailDto(
    string? Id,
    string Title,
    string Type,
    string TypeName,
    bool IsDefault,
    List<ConnectionPropertyDto> Properties);

public record ConnectionPropertyDto(
    string? Name,
    string? Value,
    bool IsSensitive);

/// <summary>
/// One of the agent's own log files.
/// </summary>
public record ClientLogFileDto(
    string Name,
    long Size,
    DateTime LastModified);

/// <summary>
/// A file or folder in a workflow's data folder; Size is 0 for a folder.
/// </summary>
public record DataEntryDto(
    string Name,
    bool IsDirectory,
    long Size,
    DateTime LastModified);
