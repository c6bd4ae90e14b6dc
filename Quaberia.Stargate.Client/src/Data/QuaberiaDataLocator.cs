using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Quaberia.Stargate.Client.Configuration;

namespace Quaberia.Stargate.Client.Data;

public class QuaberiaDataLocator
{
    private readonly string _basePath;
    private readonly ILogger<QuaberiaDataLocator> _logger;

    public QuaberiaDataLocator(IOptions<ServiceConfig> config, ILogger<QuaberiaDataLocator> logger)
    {
        _basePath = config.Value.QuaberiaDataPath;
        _logger = logger;
    }

    public string BasePath => _basePath;
    /// <summary>
    /// The program's workflows folder, beside its Data folder in the working directory.
    /// </summary>
    public string WorkflowsPath => Path.Combine(_basePath, "..", "My Workflows");
    public string LogsPath => Path.Combine(_basePath, "Logs");
    public string ArchivesPath => Path.Combine(_basePath, "Archives");
    public string RunHistoryPath => Path.Combine(_basePath, "History");

    /// <summary>
    /// Checks only that the base folder exists, not its subfolders.
    /// </summary>
    public bool Validate()
    {
        if (!Directory.Exists(_basePath))
        {
            _logger.LogWarning("Quaberia data path does not exist: {Path}", _basePath);
            return false;
        }

        _logger.LogInformation("Quaberia data path found: {Path}", _basePath);
        return true;
    }

    /// <summary>
    /// Scans the workflow files for the one with the given id and returns its data folder, or
    /// null if it is not found or has no data folder.
    /// </summary>
    public string? ResolveWorkflowDataPath(string workflowId)
    {
        var searchRoot = WorkflowsPath;
        if (!Directory.Exists(searchRoot))
            return null;

        foreach (var wkfFile in Directory.GetFiles(searchRoot, "*.wkf", SearchOption.AllDirectories))
        {
            try
            {
                var doc = System.Xml.Linq.XDocument.Load(wkfFile);
                // A missing root or Id element falls back to the file name, so "Orders.wkf"
                // matches id "Orders" without an Id element.
                var id = doc.Root?.Element("Id")?.Value ?? Path.GetFileNameWithoutExtension(wkfFile);
                // Ids compare case-insensitively, so "orders" and "ORDERS" are the same workflow.
                if (!string.Equals(id, workflowId, StringComparison.OrdinalIgnoreCase))
                    continue;

                // The program keeps a workflow's data under the data path, at the file's path
                // below the workflows folder without its extension: "Sales/Orders.wkf" has
                // "Sales/Orders".
                var dataPath = Path.Combine(_basePath, Path.ChangeExtension(Path.GetRelativePath(WorkflowsPath, wkfFile), null));
                // The first matching file decides the result; a match without a data folder
                // returns null without looking at later files.
                return Directory.Exists(dataPath) ? dataPath : null;
            }
            catch (Exception ex)
            {
                // An unreadable or malformed file is logged and skipped so one bad file does not
                // stop the search.
                _logger.LogWarning(ex, "Failed to parse workflow file while resolving data path: {File}", wkfFile);
            }
        }

        return null;
    }
}
