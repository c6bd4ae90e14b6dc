/*
 * Serves the data-reader interface from the file system alone, using three base paths supplied by
 * the locator. Workflows come from *.wkf XML files found recursively under the workflows path,
 * parsed into summaries or into a detail with a recursive task tree. Runs come from one
 * subdirectory per run holding run.xml, and run logs from a log.txt under the logs path or the
 * run's history directory. Every caller-supplied run id goes through ResolveRunDirectory, which
 * refuses anything outside its base path, and a file that fails to parse is logged and skipped
 * rather than failing the call. Jobs, job logs, truths, settings and connections are not read here
 * and come back empty or null, and all work runs synchronously inside already-completed tasks.
 */
using System.Xml.Linq;
using Microsoft.Extensions.Logging;
using Quaberia.Stargate.Common.Models;

namespace Quaberia.Stargate.Client.Data;

public class QuaberiaFileDataReader : IQuaberiaDataReader
{
    /// <summary>
    /// The path properties are read afresh on every call, so each call sees whatever paths the
    /// locator reports at that moment.
    /// </summary>
    private readonly QuaberiaDataLocator _locator;
    private readonly ILogger<QuaberiaFileDataReader> _logger;

    public QuaberiaFileDataReader(QuaberiaDataLocator locator, ILogger<QuaberiaFileDataReader> logger)
    {
        _locator = locator;
        _logger = logger;
    }

    /// <summary>
    /// Workflow files are *.wkf XML files under the workflows path, searched recursively.
    /// </summary>
    public Task<IReadOnlyList<WorkflowDto>> GetWorkflowsAsync()
    {
        var results = new List<WorkflowDto>();
        var path = _locator.WorkflowsPath;
        // A missing workflows directory yields an empty list instead of an exception.
        if (!Directory.Exists(path)) return Task.FromResult<IReadOnlyList<WorkflowDto>>(results);

        // Collects every matching path up front, including those in nested subdirectories.
        var wkfFiles = Directory.GetFiles(path, "*.wkf", SearchOption.AllDirectories);

        foreach (var file in wkfFiles)
        {
            try
            {
                var doc = XDocument.Load(file);
                var root = doc.Root;
                if (root == null) continue;

                // Missing Id or Name elements fall back to the file name, so "Nightly.wkf" gives
                // id and name "Nightly".
                var id = root.Element("Id")?.Value ?? Path.GetFileNameWithoutExtension(file);
                var name = root.Element("Name")?.Value ?? Path.GetFileNameWithoutExtension(file);
                // Counts only the direct Task children of Tasks, while GetWorkflowAsync counts
                // every descendant, so a workflow with nested tasks shows a smaller count here
                // than in its detail.
                var taskCount = root.Element("Tasks")?.Elements("Task").Count() ?? 0;
                // A missing or unparseable LastRan becomes null, since TryParse returns false for
                // a null string.
                DateTime? lastRan = DateTime.TryParse(root.Element("LastRan")?.Value, out var lr) ? lr : null;
                var lastResult = root.Element("LastResult")?.Value ?? "";

                results.Add(new WorkflowDto(id, name, taskCount, lastRan, lastResult));
            }
            catch (Exception ex)
            {
                // One bad file costs only its own entry; the rest of the list is still returned.
                _logger.LogWarning(ex, "Failed to parse workflow file: {File}", file);
            }
        }

        return Task.FromResult<IReadOnlyList<WorkflowDto>>(results);
    }

    /// <summary>
    /// Scans files in turn, loading each one fully, and returns the first whose Id, or file-name
    /// fallback, equals the requested id ignoring case.
    /// </summary>
    public Task<WorkflowDetailDto?> GetWorkflowAsync(string workflowId)
    {
        var path = _locator.WorkflowsPath;
        if (!Directory.Exists(path)) return Task.FromResult<WorkflowDetailDto?>(null);

        foreach (var file in Directory.GetFiles(path, "*.wkf", SearchOption.AllDirectories))
        {
            try
            {
                var doc = XDocument.Load(file);
                var root = doc.Root;
                if (root == null) continue;

                var id = root.Element("Id")?.Value ?? Path.GetFileNameWithoutExtension(file);
                if (!string.Equals(id, workflowId, StringComparison.OrdinalIgnoreCase)) continue;

                var name = root.Element("Name")?.Value ?? Path.GetFileNameWithoutExtension(file);
                // Count nested tasks too, since groups are themselves Task descendants.
                var taskCount = root.Descendants("Task").Count();
                DateTime? lastRan = DateTime.TryParse(root.Element("LastRan")?.Value, out var lr) ? lr : null;
                var lastResult = root.Element("LastResult")?.Value ?? "";
                // Builds the task tree from the top-level Tasks element; an absent element gives
                // an empty tree.
                var tasks = ParseTaskNodes(root.Element("Tasks"));

                return Task.FromResult<WorkflowDetailDto?>(
                    new WorkflowDetailDto(id, name, taskCount, lastRan, lastResult, tasks));
            }
            catch (Exception ex)
            {
                // A file that throws, even after its id matched, is logged and the scan moves on,
                // so a later file with the same id can still be returned.
                _logger.LogWarning(ex, "Failed to parse workflow file: {File}", file);
            }
        }

        // Null means no readable file carried the requested id.
        return Task.FromResult<WorkflowDetailDto?>(null);
    }

    /// <summary>
    /// Turns each Task child of the given element into a node, recursing once per nesting level, so
    /// the depth of the returned tree follows the XML nesting.
    /// </summary>
    private static List<WorkflowTaskNode> ParseTaskNodes(XElement? tasksElement)
    {
        var result = new List<WorkflowTaskNode>();
        if (tasksElement == null) return result;

        foreach (var taskElement in tasksElement.Elements("Task"))
        {
            var fullType = taskElement.Attribute("type")?.Value ?? "";
            var shortName = ExtractShortTypeName(fullType);

            // Task config element is named after the task class (e.g., <SqlExecuteNonQueryTask>)
            var config = taskElement.Element(shortName) ?? taskElement.Elements().FirstOrDefault();
            // A Task with no child elements at all is dropped from the tree.
            if (config == null) continue;

            var name = config.Element("Name")?.Value ?? shortName;
            // Enabled is true unless the element reads "false" in any case, so a missing element
            // counts as enabled; BreakOnFailure is the reverse and needs an explicit "true".
            var enabled = !string.Equals(config.Element("Enabled")?.Value, "false", StringComparison.OrdinalIgnoreCase);
            var breakOnFailure = string.Equals(config.Element("BreakOnFailure")?.Value, "true", StringComparison.OrdinalIgnoreCase);
            var lastResult = config.Element("LastResult")?.Value ?? "";

            // Recurse into nested Tasks (for StepsTask, ScatterTask, etc.)
            var children = ParseTaskNodes(config.Element("Tasks"));

            // Extract investigation-relevant properties from task config
            var properties = new List<TaskPropertyDto>();
            // Every other child of the config, the Name and nested Tasks included, becomes a
            // property unless its name is in the system-field set.
            foreach (var field in config.Elements())
            {
                // Uses the same filter set and value helpers as QuaberiaDbDataReader, so both
                // readers report a task's properties the same way.
                if (QuaberiaDbDataReader.TaskSystemFields.Contains(field.Name.LocalName)) continue;

                var isSensitive = QuaberiaDbDataReader.IsSensitiveField(field.Name.LocalName);
                var value = QuaberiaDbDataReader.ExtractElementValue(field);
                // A sensitive value is replaced by a fixed mask, while the flag is kept so callers
                // can tell a masked value from a real one.
                properties.Add(new TaskPropertyDto(field.Name.LocalName, isSensitive ? "********" : value, isSensitive));
            }

            result.Add(new WorkflowTaskNode(name, shortName, enabled, breakOnFailure, lastResult, children, properties));
        }

        return result;
    }

    private static string ExtractShortTypeName(string assemblyQualifiedType)
    {
        // "Quaberia.Common.Tasks.DataBase.SqlExecuteNonQueryTask, /Program  Files/.../Quaberia.Common.dll"
        // → "SqlExecuteNonQueryTask"
        var typePart = assemblyQualifiedType.Split(',')[0].Trim();
        var lastDot = typePart.LastIndexOf('.');
        // For "A.B.Task" the last dot is at index 3, giving "Task"; a name without dots is
        // returned unchanged.
        return lastDot >= 0 ? typePart[(lastDot + 1)..] : typePart;
    }

    /// <summary>
    /// Each run directory under the run history path contains a run.xml with the run report.
    /// </summary>
    public Task<IReadOnlyList<WorkflowRunDto>> GetRunsAsync(
        string? workflowId = null, string? status = null,
        DateTime? fromDate = null, DateTime? toDate = null, int take = 50)
    {
        var results = new List<WorkflowRunDto>();
        var runHistoryPath = _locator.RunHistoryPath;
        // A missing run history directory gives an empty list.
        if (!Directory.Exists(runHistoryPath)) return Task.FromResult<IReadOnlyList<WorkflowRunDto>>(results);

        // Lazily ordered, newest created directory first; nothing is read from disk until the loop
        // enumerates it.
        var dirs = Directory.GetDirectories(runHistoryPath)
            .OrderByDescending(d => Directory.GetCreationTime(d));

        // Filter by substring of the run directory name.
        if (workflowId != null)
            dirs = dirs.Where(d => Path.GetFileName(d).Contains(workflowId, StringComparison.OrdinalIgnoreCase))
                       .OrderByDescending(d => Directory.GetCreationTime(d));

        // take limits how many directories are examined, not how many runs match, so directories
        // skipped below for a missing file, a failed parse or the filters still count toward it.
        foreach (var dir in dirs.Take(take))
        {
            try
            {
                var runXml = Path.Combine(dir, "run.xml");
                if (!File.Exists(runXml)) continue;

                var doc = XDocument.Load(runXml);
                var root = doc.Root;
                if (root == null) continue;

                var runStatus = root.Element("Status")?.Value ?? "Unknown";
                // A missing or unparseable StartedAt becomes DateTime.MinValue, which fails any
                // fromDate filter.
                var startedAt = DateTime.TryParse(root.Element("StartedAt")?.Value, out var sa) ? sa : DateTime.MinValue;

                if (status != null && !string.Equals(runStatus, status, StringComparison.OrdinalIgnoreCase)) continue;
                if (fromDate.HasValue && startedAt < fromDate.Value) continue;
                // The cutoff is midnight after toDate's day, so a toDate at 14:00 still admits a
                // run that started at 23:59 the same day.
                if (toDate.HasValue && startedAt >= toDate.Value.Date.AddDays(1)) continue;

                results.Add(new WorkflowRunDto(
                    RunId: Path.GetFileName(dir),
                    WorkflowId: root.Element("WorkflowId")?.Value ?? "",
                    WorkflowName: root.Element("WorkflowName")?.Value ?? "",
                    StartedAt: startedAt,
                    CompletedAt: DateTime.TryParse(root.Element("CompletedAt")?.Value, out var ca) ? ca : null,
                    Status: runStatus,
                    RecordsProcessed: int.TryParse(root.Element("RecordsProcessed")?.Value, out var rp) ? rp : 0,
                    ArchivePath: null
                ));
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "Failed to parse run directory: {Dir}", dir);
            }
        }

        return Task.FromResult<IReadOnlyList<WorkflowRunDto>>(results);
    }

    public Task<WorkflowRunDto?> GetRunAsync(string runId)
    {
        var runHistoryPath = _locator.RunHistoryPath;
        // A run id that resolves outside the run history path, or to the path itself, returns null
        // before any file is touched.
        var runDir = ResolveRunDirectory(runHistoryPath, runId);
        if (runDir == null) return Task.FromResult<WorkflowRunDto?>(null);
        var runXml = Path.Combine(runDir, "run.xml");
        if (!File.Exists(runXml)) return Task.FromResult<WorkflowRunDto?>(null);

        try
        {
            var doc = XDocument.Load(runXml);
            var root = doc.Root;
            if (root == null) return Task.FromResult<WorkflowRunDto?>(null);

            var startedAt = DateTime.TryParse(root.Element("StartedAt")?.Value, out var sa) ? sa : DateTime.MinValue;

            // RunId echoes the caller's string as given rather than the resolved directory name.
            return Task.FromResult<WorkflowRunDto?>(new WorkflowRunDto(
                RunId: runId,
                WorkflowId: root.Element("WorkflowId")?.Value ?? "",
                WorkflowName: root.Element("WorkflowName")?.Value ?? "",
                StartedAt: startedAt,
                CompletedAt: DateTime.TryParse(root.Element("CompletedAt")?.Value, out var ca) ? ca : null,
                Status: root.Element("Status")?.Value ?? "Unknown",
                RecordsProcessed: int.TryParse(root.Element("RecordsProcessed")?.Value, out var rp) ? rp : 0,
                ArchivePath: null
            ));
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "Failed to parse run: {RunId}", runId);
            // Any load or parse failure reads as "not found" to the caller, with the cause only in
            // the log.
            return Task.FromResult<WorkflowRunDto?>(null);
        }
    }

    /// <summary>
    /// Jobs and their logs are not read from files, so these members always return empty lists.
    /// </summary>
    public Task<IReadOnlyList<RunJobDto>> GetRunJobsAsync(string runId) =>
        Task.FromResult<IReadOnlyList<RunJobDto>>(Array.Empty<RunJobDto>());

    public Task<IReadOnlyList<LogEntryDto>> GetRunJobLogsAsync(
        string runId, int jobItemId, string? level = null, int take = 500) =>
        Task.FromResult<IReadOnlyList<LogEntryDto>>(Array.Empty<LogEntryDto>());

    /// <summary>
    /// Reads the run's log.txt from the logs path, falling back to the run history path.
    /// </summary>
    public Task<IReadOnlyList<LogEntryDto>> GetLogsAsync(
        string runId, string? level = null, int take = 200)
    {
        var results = new List<LogEntryDto>();

        // The logs path is tried first; the run history directory is only used when that log.txt
        // is missing or the id is rejected.
        var logsRunDir = ResolveRunDirectory(_locator.LogsPath, runId);
        string? runLog = logsRunDir == null ? null : Path.Combine(logsRunDir, "log.txt");
        if (runLog == null || !File.Exists(runLog))
        {
            // Fall back to RunHistory/<RunId>/log.txt.
            var historyRunDir = ResolveRunDirectory(_locator.RunHistoryPath, runId);
            runLog = historyRunDir == null ? null : Path.Combine(historyRunDir, "log.txt");
            if (runLog == null || !File.Exists(runLog)) return Task.FromResult<IReadOnlyList<LogEntryDto>>(results);
        }

        try
        {
            // Reverse buffers the whole file, then only the last take * 2 lines are examined: take
            // 200 looks at the final 400 lines, so a level filter or lines that fail to parse can
            // leave fewer than take results.
            var lines = File.ReadLines(runLog).Reverse().Take(take * 2);
            foreach (var line in lines)
            {
                var entry = ParseLogLine(line);
                if (entry == null) continue;
                if (level != null && !entry.Level.Equals(level, StringComparison.OrdinalIgnoreCase)) continue;
                results.Add(entry);
                // Lines arrive newest first, so stopping here keeps the most recent matches.
                if (results.Count >= take) break;
            }
        }
        catch (Exception ex)
        {
            // A read failure keeps whatever entries were gathered before it.
            _logger.LogWarning(ex, "Failed to read logs: {RunId}", runId);
        }

        // Puts the newest-first entries back into file order, oldest first.
        results.Reverse();
        return Task.FromResult<IReadOnlyList<LogEntryDto>>(results);
    }

    /// <summary>
    /// Truths, settings and connections are not available from files: lists come back empty and the
    /// single connection lookup comes back null.
    /// </summary>
    public Task<IReadOnlyList<TruthDto>> GetTruthsAsync(
        string? workflowId = null, string? type = null, string? search = null, int take = 100) =>
        Task.FromResult<IReadOnlyList<TruthDto>>(Array.Empty<TruthDto>());

    public Task<IReadOnlyList<SettingDto>> GetSettingsAsync() =>
        Task.FromResult<IReadOnlyList<SettingDto>>(Array.Empty<SettingDto>());

    public Task<IReadOnlyList<ConnectionDto>> GetConnectionsAsync() =>
        Task.FromResult<IReadOnlyList<ConnectionDto>>(Array.Empty<ConnectionDto>());

    public Task<ConnectionDetailDto?> GetConnectionAsync(string connectionId) =>
        Task.FromResult<ConnectionDetailDto?>(null);

    /// <summary>
    /// Combines runId with the base path, normalizes both, and returns the full path only if it
    /// lies strictly inside the base; an empty base path means the current directory.
    /// </summary>
    private static string? ResolveRunDirectory(string basePath, string runId)
    {
        try
        {
            var baseFull = Path.GetFullPath(string.IsNullOrEmpty(basePath) ? "." : basePath);
            // An absolute runId replaces the base in Combine, so "/etc" resolves to itself and is
            // caught by the relative-path check below.
            var combined = Path.GetFullPath(Path.Combine(baseFull, runId));
            var relative = Path.GetRelativePath(baseFull, combined);
            // Rejects the base itself ("" or "."), a different root, and any climb above the base:
            // "../x" gives relative "../x" and returns null, while "abc" gives base/abc.
            if (relative == "." || Path.IsPathRooted(relative) ||
                relative == ".." ||
                relative.StartsWith(".." + Path.DirectorySeparatorChar) ||
                relative.StartsWith(".." + Path.AltDirectorySeparatorChar))
                return null;
            return combined;
        }
        catch (ArgumentException)
        {
            // Path characters the platform rejects throw ArgumentException, which here means "no
            // such run".
            return null;
        }
    }

    /// <summary>
    /// Parses one log line into timestamp, level, source and message, returning null for anything
    /// that does not start with a readable timestamp.
    /// </summary>
    private static LogEntryDto? ParseLogLine(string line)
    {
        // Expected format: 2026-01-15 08:15:00 [INF] TaskName: message text
        // Minimum: timestamp (19 chars) + space + [LEVEL] + text
        if (line.Length < 20) return null;

        try
        {
            var timestampStr = line[..19];
            // The first 19 characters are parsed with the current culture's date rules.
            if (!DateTime.TryParse(timestampStr, out var timestamp)) return null;

            // The character at index 19 is skipped whatever it is, and any further leading spaces
            // are trimmed.
            var rest = line[20..].TrimStart();
            // A line with no bracketed level defaults to INFO, and the source defaults to Quaberia.
            var level = "INFO";
            var source = "Quaberia";
            var message = rest;

            // Parse [LEVEL]
            if (rest.StartsWith('['))
            {
                var closeBracket = rest.IndexOf(']');
                // An unclosed bracket leaves INFO and keeps the whole rest as the message; "[]"
                // gives an empty level.
                if (closeBracket > 0)
                {
                    level = rest[1..closeBracket];
                    message = rest[(closeBracket + 1)..].TrimStart();
                }
            }

            // Parse "Source: message"
            var colon = message.IndexOf(':');
            // Only a colon at index 1 to 29 splits off a source: "Loader: done" gives source
            // "Loader", message "done", while a first colon at index 40 leaves the default source
            // and the message intact.
            if (colon > 0 && colon < 30)
            {
                source = message[..colon].Trim();
                message = message[(colon + 1)..].Trim();
            }

            return new LogEntryDto(timestamp, level, message, source);
        }
        catch
        {
            // Any unexpected failure drops just this line, which the caller skips.
            return null;
        }
    }
}
