/*
 * Declares the query surface behind the API endpoints. Single-item lookups (workflow, run,
 * connection) return null when nothing is found, which callers such as WorkflowsEndpoints turn
 * into 404. List queries take optional filters plus a take cap with a default per method: 50 runs,
 * 500 job logs, 200 run logs, 100 truths.
 */
using Quaberia.Stargate.Common.Models;

namespace Quaberia.Stargate.Client.Data;

/// <summary>
/// Read-only access to workflows, runs, logs, truths, settings and connections.
/// </summary>
public interface IQuaberiaDataReader
{
    Task<IReadOnlyList<WorkflowDto>> GetWorkflowsAsync();
    Task<WorkflowDetailDto?> GetWorkflowAsync(string workflowId);
    Task<IReadOnlyList<WorkflowRunDto>> GetRunsAsync(
        string? workflowId = null,
        string? status = null,
        DateTime? fromDate = null,
        DateTime? toDate = null,
        int take = 50);
    Task<WorkflowRunDto?> GetRunAsync(string runId);
    Task<IReadOnlyList<RunJobDto>> GetRunJobsAsync(string runId);
    /// <summary>
    /// Job logs are addressed by the run id together with an integer job item id, unlike the string
    /// ids used elsewhere.
    /// </summary>
    Task<IReadOnlyList<LogEntryDto>> GetRunJobLogsAsync(string runId, int jobItemId, string? level = null, int take = 500);
    Task<IReadOnlyList<LogEntryDto>> GetLogsAsync(string runId, string? level = null, int take = 200);
    Task<IReadOnlyList<TruthDto>> GetTruthsAsync(string? workflowId = null, string? type = null, string? search = null, int take = 100);
    Task<IReadOnlyList<SettingDto>> GetSettingsAsync();
    Task<IReadOnlyList<ConnectionDto>> GetConnectionsAsync();
    Task<ConnectionDetailDto?> GetConnectionAsync(string connectionId);
}
