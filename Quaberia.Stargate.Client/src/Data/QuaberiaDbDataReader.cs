/*
 * Serves read-only views of workflow engine data by combining three EF Core contexts with XML
 * workflow files on disk. Workflow lists and details come from scanning every .wkf file under the
 * locator's workflows folder. Runs, job items and logs come from the log context, truths and
 * connections from the main context, and settings from the settings context. Workflow IDs found in
 * runs and truths are turned into names through a case-insensitive map, built from that .wkf scan
 * on first need and then kept. Task and connection XML is flattened into name/value property lists
 * that drop known system fields and mask values whose names match sensitive patterns.
 */
using System.IO;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using Quaberia.Stargate.Client.Data.LogDb;
using Quaberia.Stargate.Client.Data.SettingsDb;
using Quaberia.Stargate.Client.Data.QuaberiaDb;
using Quaberia.Stargate.Common.Models;

namespace Quaberia.Stargate.Client.Data;

/// <summary>
/// IQuaberiaDataReader implementation that reads from the SQLite databases and the workflow files.
/// </summary>
public class QuaberiaDbDataReader : IQuaberiaDataReader
{
    /// <summary>
    /// Supplies WorkflowsPath, the root folder that is scanned recursively for .wkf files.
    /// </summary>
    private readonly QuaberiaDataLocator _locator;
    private readonly LogDbContext _logDb;
    private readonly QuaberiaDbContext _quaberiaDb;
    private readonly SettingsDbContext _settingsDb;
    private readonly ILogger<QuaberiaDbDataReader> _logger;

    // Cache: workflow ID → name, built lazily from .wkf files
    private Dictionary<string, string>? _workflowNameMap;

    /// <summary>
    /// Only stores the injected dependencies, so the .wkf scan and every query happen when a method
    /// is called, not at construction.
    /// </summary>
    public QuaberiaDbDataReader(
        QuaberiaDataLocator locator,
        LogDbContext logDb,
        QuaberiaDbContext quaberiaDb,
        SettingsDbContext settingsDb,
        ILogger<QuaberiaDbDataReader> logger)
    {
        _locator = locator;
        _logDb = logDb;
        _quaberiaDb = quaberiaDb;
        _settingsDb = settingsDb;
        _logger = logger;
    }

    /// <summary>
    /// Loads the workflow ID → name map from .wkf files once and caches it.
    /// </summary>
    private async Task<Dictionary<string, string>> GetWorkflowNameMapAsync()
    {
        // Once built, the same dictionary is returned for the life of this instance, so .wkf files
        // added or renamed later are not seen by name resolution.
        if (_workflowNameMap != null)
            return _workflowNameMap;

        // Reuses the public scan, so files that fail to parse are already logged and left out
        // there.
        var workflows = await GetWorkflowsAsync();
        // Case-insensitive so IDs stored in runs or truths match even when their casing differs
        // from the .wkf file; for duplicate IDs the first file returned by the directory scan
        // wins.
        var map = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        foreach (var wf in workflows)
        {
            if (!map.TryAdd(wf.Id, wf.Name))
            {
                _logger.LogWarning("Duplicate workflow ID '{WorkflowId}' — skipping duplicate in name map", wf.Id);
            }
        }

        _workflowNameMap = map;
        return _workflowNameMap;
    }

    /// <summary>
    /// Resolves a workflow ID to the human-readable workflow name, falling back to the ID itself.
    /// </summary>
    private async Task<string> ResolveWorkflowNameAsync(string workflowId)
    {
        var nameMap = await GetWorkflowNameMapAsync();
        // Unknown IDs fall back to the raw ID, e.g. a run of workflow "abc" with no matching file
        // is shown with the name "abc".
        return nameMap.TryGetValue(workflowId, out var name) ? name : workflowId;
    }

    public Task<IReadOnlyList<WorkflowDto>> GetWorkflowsAsync()
    {
        var result = new List<WorkflowDto>();
        var workflowsDir = _locator.WorkflowsPath;

        // A missing folder yields an empty list rather than an exception.
        if (!Directory.Exists(workflowsDir))
            return Task.FromResult<IReadOnlyList<WorkflowDto>>(result);

        // Each .wkf file is an XML file in a workflow subdirectory
        foreach (var wkfFile in Directory.GetFiles(workflowsDir, "*.wkf", SearchOption.AllDirectories))
        {
            try
            {
                // Each file is parsed inside its own try block, so one bad file is logged and
                // skipped while the rest still load.
                var doc = XDocument.Load(wkfFile);
                var root = doc.Root;
                if (root == null)
                    continue;

                // Missing Id or Name elements fall back to the file name without extension, so
                // "Import.wkf" with neither element gets both ID and name "Import".
                var id = root.Element("Id")?.Value ?? Path.GetFileNameWithoutExtension(wkfFile);
                var name = root.Element("Name")?.Value ?? Path.GetFileNameWithoutExtension(wkfFile);
                // Descendants counts Task elements at every depth, so one top-level task holding
                // two nested tasks reports three.
                var tasks = root.Descendants("Task")?.ToList();
                var taskCount = tasks?.Count() ?? 0;
                var lastRunStr = root.Element("LastRan")?.Value;
                // An absent or unparsable LastRan gives null instead of throwing.
                DateTime? lastRun = DateTime.TryParse(lastRunStr, out var lr) ? lr : null;
                var lastResult = root.Element("LastResult")?.Value ?? "";

                result.Add(new WorkflowDto(id, name, taskCount, lastRun, lastResult));
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "Failed to parse workflow file: {File}", wkfFile);
            }
        }

        // The work is synchronous; the list is wrapped in a completed task to fit the async
        // interface.
        return Task.FromResult<IReadOnlyList<WorkflowDto>>(result);
    }

    public async Task<WorkflowDetailDto?> GetWorkflowAsync(string workflowId)
    {
        var workflowsDir = _locator.WorkflowsPath;
        if (!Directory.Exists(workflowsDir))
            return null;

        // Build connection lookup: ID → Title
        var connectionNames = await _quaberiaDb.Connections
            .ToDictionaryAsync(c => c.Id, c => c.Title ?? "", StringComparer.OrdinalIgnoreCase);

        // Connections are loaded before the scan so ConnectionPointer IDs in tasks can be shown by
        // title; the scan returns at the first file whose ID matches case-insensitively.
        foreach (var wkfFile in Directory.GetFiles(workflowsDir, "*.wkf", SearchOption.AllDirectories))
        {
            try
            {
                // A parse error in any file is logged and the search moves on, so a broken file
                // does not stop a later match from being found.
                var doc = XDocument.Load(wkfFile);
                var root = doc.Root;
                if (root == null)
                    continue;

                var id = root.Element("Id")?.Value ?? Path.GetFileNameWithoutExtension(wkfFile);
                if (!string.Equals(id, workflowId, StringComparison.OrdinalIgnoreCase))
                    continue;

                var name = root.Element("Name")?.Value ?? Path.GetFileNameWithoutExtension(wkfFile);
                var taskCount = root.Descendants("Task")?.Count() ?? 0;
                var lastRunStr = root.Element("LastRan")?.Value;
                DateTime? lastRun = DateTime.TryParse(lastRunStr, out var lr) ? lr : null;
                var lastResult = root.Element("LastResult")?.Value ?? "";
                // Only Task children of the root's Tasks element start the tree; deeper levels
                // come from recursion in ParseTaskNodes.
                var taskNodes = ParseTaskNodes(root.Element("Tasks"), connectionNames);

                return new WorkflowDetailDto(id, name, taskCount, lastRun, lastResult, taskNodes);
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "Failed to parse workflow file: {File}", wkfFile);
            }
        }

        // Null covers both a missing folder and no file with a matching ID.
        return null;
    }

    /// <summary>
    /// Recursively parses WorkflowTask.Tasks into a tree of WorkflowTaskNode.
    /// Task property names and string values are extracted generically from the XML element.
    /// </summary>
    /// <param name="connectionNames">Optional lookup of connection ID/Title pairs for ConnectionPointer resolution.</param>
    private static List<WorkflowTaskNode> ParseTaskNodes(XElement? tasksElement, Dictionary<string, string>? connectionNames = null)
    {
        // Returns an empty list rather than null when the element is absent, so leaf tasks get an
        // empty child list.
        var nodes = new List<WorkflowTaskNode>();
        if (tasksElement == null)
            return nodes;

        foreach (var taskWrapper in tasksElement.Elements("Task"))
        {
            // A wrapper names its type in the "type" attribute and holds the settings in a child
            // named after the short type name, e.g. type "X.Y.Log, X.Y" leads to the child <Log>.
            var typeString = taskWrapper.Attribute("type")?.Value ?? "";
            var shortTypeName = ExtractShortTypeName(typeString);
            var taskElement = taskWrapper.Element(shortTypeName);
            if (taskElement == null)
            {
                // Falls back to the first child element; a wrapper with no child elements produces
                // no node at all.
                taskElement = taskWrapper.Elements().FirstOrDefault();
            }

            if (taskElement != null)
            {
                var name = taskElement.Element("Name")?.Value ?? shortTypeName;
                // Enabled stays true unless the element says "false", while BreakOnFailure stays
                // false unless it says "true"; both compare case-insensitively.
                var enabled = !string.Equals(taskElement.Element("Enabled")?.Value, "false", StringComparison.OrdinalIgnoreCase);
                var breakOnFailure = string.Equals(taskElement.Element("BreakOnFailure")?.Value, "true", StringComparison.OrdinalIgnoreCase);
                var lastResult = taskElement.Element("LastResult")?.Value ?? "";

                // Recurse into nested child tasks (SubWorkflow, While, etc.)
                var childTasks = ParseTaskNodes(taskElement.Element("Tasks"), connectionNames);

                // Parse task properties: exclude known system fields
                var properties = new List<TaskPropertyDto>();
                // Every remaining child becomes a property, including container elements, which
                // ExtractElementValue turns into null.
                foreach (var child in taskElement.Elements())
                {
                    if (TaskSystemFields.Contains(child.Name.LocalName))
                        continue;

                    var propName = child.Name.LocalName;
                    // Masking depends only on the name, so a sensitive-named property shows
                    // "********" even when its stored value is empty.
                    var isSensitive = IsSensitiveField(propName);

                    // Special handling for ConnectionPointer: extract the connection ID
                    string? propValue;
                    if (propName.Equals("ConnectionPointer", StringComparison.OrdinalIgnoreCase))
                    {
                        // The Id child carries the connection ID; the shown value is that
                        // connection's Title, or null when the ID is empty, no lookup was given,
                        // or no connection has that ID.
                        var connId = child.Element("Id")?.Value;
                        if (!string.IsNullOrEmpty(connId) &&
                            connectionNames != null &&
                            connectionNames.TryGetValue(connId, out var connName))
                        {
                            propValue = connName; // Title from Connection entity
                        }
                        else
                        {
                            propValue = null;
                        }
                    }
                    else
                    {
                        propValue = ExtractElementValue(child);
                    }

                    properties.Add(new TaskPropertyDto(
                        propName,
                        isSensitive ? "********" : propValue,
                        isSensitive));
                }

                // Children were parsed first, so every node is added complete and each level keeps
                // document order.
                nodes.Add(new WorkflowTaskNode(name, shortTypeName, enabled, breakOnFailure, lastResult, childTasks, properties));
            }
        }

        return nodes;
    }

    /// <summary>
    /// Extracts the short type name (last segment) from an assembly-qualified type string.
    /// e.g. "Quaberia.Tasks.Debug.Tasks.Log, Quaberia.Tasks.Debug, Version=..." → "Log".
    /// </summary>
    private static string ExtractShortTypeName(string assemblyQualifiedType)
    {
        // Text before the first comma is the full type name; the part after its last dot is
        // returned, and a name without dots comes back whole.
        var assemblyPart = assemblyQualifiedType.Split(',')[0].Trim();
        var lastDot = assemblyPart.LastIndexOf('.');
        return lastDot >= 0 ? assemblyPart[(lastDot + 1)..] : assemblyPart;
    }

    public async Task<IReadOnlyList<WorkflowRunDto>> GetRunsAsync(
        string? workflowId = null,
        string? status = null,
        DateTime? fromDate = null,
        DateTime? toDate = null,
        int take = 50)
    {
        // Filters are applied only for arguments that are supplied, so a call with no arguments
        // returns the latest runs of all workflows.
        var query = _logDb.Jobs.AsQueryable();

        if (workflowId != null)
            query = query.Where(j => j.WorkflowId == workflowId);
        if (status != null)
            query = query.Where(j => j.Result == status);
        if (fromDate.HasValue)
            query = query.Where(j => j.StartDate >= fromDate.Value);
        if (toDate.HasValue)
        {
            // Makes toDate cover its whole day: 2 March 15:30 becomes midnight starting 3 March,
            // and runs starting before that are kept.
            var toDateEnd = toDate.Value.Date.AddDays(1);
            query = query.Where(j => j.StartDate < toDateEnd);
        }

        // Sorting and the take limit run after filtering, so take caps the matching runs, newest
        // first.
        var jobs = await query
            .OrderByDescending(j => j.StartDate)
            .Take(take)
            .ToListAsync();

        // Resolve workflow names for all runs
        var nameMap = await GetWorkflowNameMapAsync();

        // The run ID string is the Job's integer key, which the single-run, job-item and log
        // methods parse back.
        return jobs.Select(j => new WorkflowRunDto(
            j.Id.ToString(),
            j.WorkflowId, // Keep ID for linking
            nameMap.TryGetValue(j.WorkflowId, out var name) ? name : j.WorkflowId, // Resolved name
            j.StartDate ?? DateTime.MinValue,
            j.EndDate,
            j.Result ?? "Unknown",
            0, // TaskCount — not directly in Job schema
            string.IsNullOrEmpty(j.ArchivePath) ? null : j.ArchivePath)).ToList();
    }

    public async Task<WorkflowRunDto?> GetRunAsync(string runId)
    {
        // A non-numeric run ID is treated like an unknown one and returns null.
        if (!int.TryParse(runId, out var id))
            return null;

        var job = await _logDb.Jobs.FindAsync(id);
        if (job == null)
            return null;

        // Resolve name for the single run
        var workflowName = await ResolveWorkflowNameAsync(job.WorkflowId);

        // Uses the same defaults as the list: null StartDate becomes DateTime.MinValue, null
        // Result "Unknown", an empty ArchivePath null, and TaskCount is 0.
        return new WorkflowRunDto(
            job.Id.ToString(),
            job.WorkflowId,
            workflowName,
            job.StartDate ?? DateTime.MinValue,
            job.EndDate,
            job.Result ?? "Unknown",
            0,
            string.IsNullOrEmpty(job.ArchivePath) ? null : job.ArchivePath);
    }

    public async Task<IReadOnlyList<RunJobDto>> GetRunJobsAsync(string runId)
    {
        // Job items point to their run through JobNumber, which holds the Job's ID.
        if (!int.TryParse(runId, out var jobNumber))
            return Array.Empty<RunJobDto>();

        // Sorted by start time so tasks appear in the order they ran.
        var jobItems = await _logDb.JobItems
            .Where(ji => ji.JobNumber == jobNumber)
            .OrderBy(ji => ji.StartDate)
            .ToListAsync();

        // Null in, out and error counts are reported as 0.
        return jobItems.Select(ji => new RunJobDto(
            ji.Id,
            runId,
            ji.TaskName,
            ji.TaskType,
            ji.StartDate,
            ji.EndDate,
            ji.Result,
            ji.InCount ?? 0,
            ji.OutCount ?? 0,
            ji.ErrorCount ?? 0)).ToList();
    }

    public async Task<IReadOnlyList<LogEntryDto>> GetRunJobLogsAsync(string runId, int jobItemId, string? level = null, int take = 500)
    {
        if (!int.TryParse(runId, out var jobNumber))
            return Array.Empty<LogEntryDto>();

        // Find the TaskId for this job item to filter logs to that specific task
        var jobItem = await _logDb.JobItems.FindAsync(jobItemId);
        // The item must belong to the given run; an item ID from another run yields an empty list,
        // not that run's logs.
        if (jobItem == null || jobItem.JobNumber != jobNumber)
            return Array.Empty<LogEntryDto>();

        // Log lines are tied to the task by TaskId within this run.
        var query = _logDb.Logs.Where(l => l.JobNumber == jobNumber && l.TaskId == jobItem.TaskId);

        if (level != null)
            query = query.Where(l => l.LogType == level);

        // Takes the newest entries first: with take 500 and 800 matching lines, the last 500 are
        // kept and then re-sorted oldest first.
        var logs = await query
            .OrderByDescending(l => l.Date)
            .Take(take)
            .ToListAsync();

        // A missing level is shown as "INFO" and a missing task ID as "Quaberia".
        return logs.OrderBy(l => l.Date).Select(l => new LogEntryDto(
            l.Date ?? DateTime.MinValue,
            l.LogType ?? "INFO",
            l.Message ?? "",
            l.TaskId ?? "Quaberia")).ToList();
    }

    public async Task<IReadOnlyList<LogEntryDto>> GetLogsAsync(
        string runId,
        string? level = null,
        int take = 200)
    {
        if (!int.TryParse(runId, out var jobNumber))
            return Array.Empty<LogEntryDto>();

        // Covers every task of the run, with a smaller default cap of 200.
        var query = _logDb.Logs.Where(l => l.JobNumber == jobNumber);

        if (level != null)
            query = query.Where(l => l.LogType == level);

        var logs = await query
            .OrderByDescending(l => l.Date)
            .Take(take)
            .ToListAsync();

        // Re-sorted to ascending time after the newest entries were taken.
        return logs.OrderBy(l => l.Date).Select(l => new LogEntryDto(
            l.Date ?? DateTime.MinValue,
            l.LogType ?? "INFO",
            l.Message ?? "",
            l.TaskId ?? "Quaberia")).ToList();
    }

    public async Task<IReadOnlyList<TruthDto>> GetTruthsAsync(
        string? workflowId = null,
        string? type = null,
        string? search = null,
        int take = 100)
    {
        var query = _quaberiaDb.Truths.AsQueryable();

        // Truths store the workflow ID in Profile, so the workflow filter compares that column.
        if (workflowId != null)
            query = query.Where(t => t.Profile == workflowId);
        if (type != null)
            query = query.Where(t => t.Type == type);
        if (search != null)
        {
            // Both sides are lowercased, so the term matches case-insensitively anywhere in
            // InternalId or ExternalId; truths with both IDs null never match.
            var term = search.ToLower();
            query = query.Where(t =>
                (t.InternalId != null && t.InternalId.ToLower().Contains(term)) ||
                (t.ExternalId != null && t.ExternalId.ToLower().Contains(term)));
        }

        // Ordered by last change, using Created when Modified is null.
        var truths = await query
            .OrderByDescending(t => t.Modified ?? t.Created)
            .Take(take)
            .ToListAsync();

        var nameMap = await GetWorkflowNameMapAsync();

        // The name is looked up from Profile; a null Profile stays null and an unknown one falls
        // back to the ID.
        return truths.Select(t => new TruthDto(
            t.Profile,
            t.Profile != null && nameMap.TryGetValue(t.Profile, out var wfName) ? wfName : t.Profile,
            t.Type,
            t.InternalId,
            t.ExternalId,
            t.Collection,
            t.Created,
            t.Modified)).ToList();
    }

    public async Task<IReadOnlyList<SettingDto>> GetSettingsAsync()
    {
        // Sorted by scope, then by name within each scope.
        var settings = await _settingsDb.Settings
            .OrderBy(s => s.ScopeName)
            .ThenBy(s => s.Name)
            .ToListAsync();

        return settings.Select(s => new SettingDto(
            s.Name,
            s.ScopeName,
            s.Value
        )).ToList();
    }

    public async Task<IReadOnlyList<ConnectionDto>> GetConnectionsAsync()
    {
        // Remote connections are left out here, matching GetConnectionAsync, which hides them too.
        var connections = await _quaberiaDb.Connections
            .Where(c => !c.IsRemote)
            .OrderBy(c => c.Title)
            .ToListAsync();

        return connections.Select(c => new ConnectionDto(
            c.Id,
            c.Title ?? "",
            c.Type ?? "",
            FriendlyTypeName(c.Type),
            c.IsDefault)).ToList();
    }

    public async Task<ConnectionDetailDto?> GetConnectionAsync(string connectionId)
    {
        // Looks up by primary key; a remote connection returns null just as a missing one does.
        var connection = await _quaberiaDb.Connections.FindAsync(connectionId);
        if (connection == null || connection.IsRemote)
            return null;

        // Empty or unreadable Data gives an empty property list, not an error.
        var properties = ParseConnectionProperties(connection.Data);

        return new ConnectionDetailDto(
            connection.Id,
            connection.Title ?? "",
            connection.Type ?? "",
            FriendlyTypeName(connection.Type),
            connection.IsDefault,
            properties);
    }

    /// <summary>
    /// Parses connection XML Data into a list of property DTOs.
    /// Known system fields (Id, Title, SerializedByVersion, IsRemote) are excluded.
    /// Fields with sensitive name patterns are marked as sensitive and their value is masked.
    /// </summary>
    private List<ConnectionPropertyDto> ParseConnectionProperties(string? data)
    {
        if (string.IsNullOrWhiteSpace(data))
            return new List<ConnectionPropertyDto>();

        try
        {
            // The root wraps one element for the connection instance; only that first child's
            // elements are read.
            var doc = XDocument.Parse(data);
            var root = doc.Root;
            if (root == null)
                return new List<ConnectionPropertyDto>();

            // The connection XML has a single child element: e.g. <Quaberia.ConStr.Types.CSVConnection xmlns="...">
            var connectionInstance = root.Elements().FirstOrDefault();
            if (connectionInstance == null)
                return new List<ConnectionPropertyDto>();

            // Matching ignores case, so "title" is skipped just like "Title".
            var systemFields = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
            {
                "Id", "Title", "SerializedByVersion", "IsRemote"
            };

            var properties = new List<ConnectionPropertyDto>();

            foreach (var child in connectionInstance.Elements())
            {
                if (systemFields.Contains(child.Name.LocalName))
                    continue;

                var propName = child.Name.LocalName;
                var isSensitive = IsSensitiveField(propName);
                var propValue = ExtractElementValue(child);

                properties.Add(new ConnectionPropertyDto(
                    propName,
                    isSensitive ? "********" : propValue,
                    isSensitive));
            }

            return properties;
        }
        catch (Exception ex)
        {
            // The caller still gets the connection, only without properties.
            _logger.LogWarning(ex, "Failed to parse connection XML data");
            return new List<ConnectionPropertyDto>();
        }
    }

    /// <summary>
    /// Extracts the value of a connection property element.
    /// Handles both simple scalar values and WCF-style wrapped values
    /// (e.g. &lt;Value&gt;&lt;string&gt;value&lt;/string&gt;&lt;/Value&gt;).
    /// </summary>
    internal static string? ExtractElementValue(XElement element)
    {
        // WCF-style wrapped: <Prop><Value><string>val</string></Value></Prop>
        var valueElement = element.Element("Value");
        // With a Value wrapper, the inner string element's text wins; otherwise all text inside
        // Value is returned, untrimmed.
        if (valueElement != null)
        {
            var stringElement = valueElement.Element("string");
            if (stringElement != null)
                return stringElement.Value;
            return valueElement.Value;
        }

        // Complex/container elements with child elements but no direct text — don't dump their content.
        // A simple proper property like <MaxWorkers>10</MaxWorkers> has no children, so it bypasses this check.
        if (element.HasElements && element.Nodes().OfType<XText>().All(t => string.IsNullOrWhiteSpace(t.Value)))
            return null;

        // Direct scalar value
        var value = element.Value.Trim();
        // Empty or whitespace text gives null, e.g. "<Path>  </Path>" returns null and
        // "<MaxWorkers> 10 </MaxWorkers>" returns "10".
        return string.IsNullOrEmpty(value) ? null : value;
    }

    /// <summary>
    /// Returns true if the field name matches any sensitive pattern (case-insensitive substring match).
    /// </summary>
    internal static bool IsSensitiveField(string fieldName)
    {
        // The patterns are lowercase, so after lowercasing "ClientSecretKey" matches "secret" and
        // "ApiKeyHeader" matches "apikey".
        var lower = fieldName.ToLowerInvariant();
        return SensitivePatterns.Any(p => lower.Contains(p));
    }

    /// <summary>
    /// Extracts a friendly type name from an assembly-qualified type string.
    /// e.g. "Quaberia.ConStr.Types.CSVConnection, Quaberia.ConStr.Types, Version=..." → "CSV"
    /// </summary>
    private static string FriendlyTypeName(string? assemblyQualifiedType)
    {
        // Null, empty or blank types are shown as "Unknown".
        if (string.IsNullOrWhiteSpace(assemblyQualifiedType))
            return "Unknown";

        // E.g. "XMLFileConnection" becomes "XMLFile"; the first regex leaves it alone because no
        // lowercase letter comes before an uppercase one, and the second splits it into "XML
        // File".
        var shortName = ExtractShortTypeName(assemblyQualifiedType);

        // Strip trailing "Connection"
        if (shortName.EndsWith("Connection", StringComparison.Ordinal))
            shortName = shortName[..^"Connection".Length];

        // Insert spaces before uppercase letters that follow a lowercase letter (e.g. "FileSystem" → "File System")
        shortName = Regex.Replace(shortName, @"(?<=[a-z])([A-Z])", " $1");

        // Handle runs of consecutive uppercase (e.g. "XMLFile" → "XML File", "OData" → "O Data")
        shortName = Regex.Replace(shortName, @"([A-Z]+)([A-Z][a-z])", "$1 $2");

        // A type named just "Connection" comes back as an empty string.
        return shortName;
    }

    /// <summary>
    /// Known system fields on a WorkflowTask element that should NOT be shown as properties.
    /// </summary>
    internal static readonly HashSet<string> TaskSystemFields = new(StringComparer.OrdinalIgnoreCase)
    {
        "Name", "Enabled", "BreakOnFailure", "LastResult", "Tasks", "Id",
        "CanResume", "Resume", "LastRan", "DebugLoggingEnabled"
    };

    /// <summary>
    /// Name patterns that indicate a sensitive field whose value should be masked.
    /// </summary>
    internal static readonly string[] SensitivePatterns = new[]
    {
        "password", "secret", "token", "apikey", "privatekey"
    };
}
