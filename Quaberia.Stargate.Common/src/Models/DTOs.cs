/*
 * Immutable records carrying job runs, log entries, error log files, settings and install details;
 * they compare by value and expose each constructor parameter as an init-only property.
 */
namespace Quaberia.Stargate.Common.Models;
public record RunJobDto(
    int Id,
    string? RunId,
    string? TaskName,
    string? TaskType,
    DateTime? StartedAt,
    DateTime? CompletedAt,
    string? Result,
    int InCount,
    int OutCount,
    int ErrorCount);

public record LogEntryDto(
    DateTime Timestamp,
    string? Level,
    string? Message,
    string? Source);

public record ErrorLogFileDto(
    string Filename,
    string? Machine,
    string? User,
    DateTime Timestamp);

public record SettingDto(
    string Name,
    string? Category,
    string? Value);

/// <summary>
/// ClientVersion is the only parameter with a default, so callers may leave it out and get null.
/// </summary>
public record InstallInfo(
    string Hostname,
    string QuaberiaVersion,
    string OsVersion,
    string LicenseId,
    string? ClientVersion = null);
