/*
 * Exposes four endpoints that list, open, preview and download files inside a workflow's data
 * directory. Every handler follows the same order: the locator maps the workflow id to a directory
 * (404 if null), ResolveAndValidatePath turns the caller's relative path into an absolute path
 * confined to that directory (400 if it escapes), and only then is the file system read. That
 * helper is the only check between request input and disk access, and all four handlers call it
 * before using the path.
 */
using Quaberia.Stargate.Client.Data;
using Quaberia.Stargate.Common.Models;

namespace Quaberia.Stargate.Client.Api;

public static class WorkflowDataEndpoints
{
    /// <summary>
    /// This limit is counted in characters when the preview reads the file, but in bytes when
    /// truncation is decided.
    /// </summary>
    private const int MaxPreviewBytes = 100 * 1024; // 100 KB

    public static void MapWorkflowDataEndpoints(this WebApplication app)
    {
        // List files and directories at a path within a workflow's Data directory
        app.MapGet("/api/workflows/{id}/data", (string id, string? path, QuaberiaDataLocator locator) =>
        {
            var dataDir = locator.ResolveWorkflowDataPath(id);
            if (dataDir is null) return Results.NotFound(new { Message = "Workflow data directory not found" });

            var resolvedPath = ResolveAndValidatePath(dataDir, path);
            if (resolvedPath is null) return Results.BadRequest(new { Message = "Invalid path" });
            // The resolved path exists but is not a directory, or is missing. Either case returns
            // 404, separately from the 400 for a rejected path.
            if (!Directory.Exists(resolvedPath)) return Results.NotFound(new { Message = "Directory not found" });

            var entries = new List<DataEntryDto>();

            // Directories first
            foreach (var dir in Directory.GetDirectories(resolvedPath).OrderBy(Path.GetFileName))
            {
                var info = new DirectoryInfo(dir);
                // Directories report size 0. Both directories and files are sorted by name within
                // their own group.
                entries.Add(new DataEntryDto(info.Name, true, 0, info.LastWriteTimeUtc));
            }

            // Then files
            foreach (var file in Directory.GetFiles(resolvedPath).OrderBy(Path.GetFileName))
            {
                var info = new FileInfo(file);
                entries.Add(new DataEntryDto(info.Name, false, info.Length, info.LastWriteTimeUtc));
            }

            return Results.Ok(entries);
        });

        // Open a file with the default system application
        app.MapPost("/api/workflows/{id}/data/open", (string id, string path, QuaberiaDataLocator locator) =>
        {
            var dataDir = locator.ResolveWorkflowDataPath(id);
            if (dataDir is null) return Results.NotFound(new { Message = "Workflow data directory not found" });

            var resolvedPath = ResolveAndValidatePath(dataDir, path);
            if (resolvedPath is null) return Results.BadRequest(new { Message = "Invalid path" });
            if (!File.Exists(resolvedPath)) return Results.NotFound(new { Message = "File not found" });

            // UseShellExecute hands the file to the operating system's associated application on
            // the machine running this server. The response does not wait for that application.
            System.Diagnostics.Process.Start(
                new System.Diagnostics.ProcessStartInfo(resolvedPath) { UseShellExecute = true });

            return Results.Ok(new { Success = true });
        });

        // Preview file content (first 100 KB)
        app.MapGet("/api/workflows/{id}/data/preview", (string id, string path, QuaberiaDataLocator locator) =>
        {
            var dataDir = locator.ResolveWorkflowDataPath(id);
            if (dataDir is null) return Results.NotFound(new { Message = "Workflow data directory not found" });

            var resolvedPath = ResolveAndValidatePath(dataDir, path);
            if (resolvedPath is null) return Results.BadRequest(new { Message = "Invalid path" });
            if (!File.Exists(resolvedPath)) return Results.NotFound(new { Message = "File not found" });

            var info = new FileInfo(resolvedPath);
            // Truncated compares the byte length on disk with the limit. A multi-byte text file
            // can be flagged even when its whole content fits in the character buffer.
            var truncated = info.Length > MaxPreviewBytes;

            // FileShare.ReadWrite lets the preview open a file that another process still has open
            // for writing.
            using var stream = new FileStream(resolvedPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            using var reader = new StreamReader(stream);
            var buffer = new char[MaxPreviewBytes];
            // StreamReader detects the encoding from a byte order mark, or uses UTF-8, and decodes
            // at most 102,400 characters into the buffer.
            var charsRead = reader.Read(buffer, 0, buffer.Length);
            var content = new string(buffer, 0, charsRead);

            return Results.Ok(new { Content = content, Truncated = truncated });
        });

        // Download a file (binary or text)
        app.MapGet("/api/workflows/{id}/data/download", (string id, string path, QuaberiaDataLocator locator) =>
        {
            var dataDir = locator.ResolveWorkflowDataPath(id);
            if (dataDir is null) return Results.NotFound(new { Message = "Workflow data directory not found" });

            var resolvedPath = ResolveAndValidatePath(dataDir, path);
            if (resolvedPath is null) return Results.BadRequest(new { Message = "Invalid path" });
            if (!File.Exists(resolvedPath)) return Results.NotFound(new { Message = "File not found" });

            var fileName = Path.GetFileName(resolvedPath);
            // The octet-stream type and the file name make the client treat the response as a
            // generic binary attachment, whatever the file's extension.
            return Results.File(resolvedPath, "application/octet-stream", fileName);
        });
    }

    /// <summary>
    /// Returns dataDir itself for an empty or whitespace path, null for any path containing "..",
    /// and otherwise the full path when it equals or lies under dataDir. For example, dataDir
    /// "C:\data\wf" with "logs/a.txt" yields "C:\data\wf\logs\a.txt". A rooted input such as
    /// "C:\other" replaces dataDir in Path.Combine, fails the prefix test and yields null.
    /// </summary>
    private static string? ResolveAndValidatePath(string dataDir, string? relativePath)
    {
        if (string.IsNullOrWhiteSpace(relativePath))
            return dataDir;

        // This rejects any occurrence of "..", including in harmless names such as "a..b.txt".
        if (relativePath.Contains(".."))
            return null;

        var combined = Path.Combine(dataDir, relativePath);
        var resolved = Path.GetFullPath(combined);
        // Trimming the trailing separator lets the check below append exactly one. The separator
        // stops "C:\data\wf2" from passing as a child of "C:\data\wf". The comparison ignores
        // case.
        var normalizedDataDir = Path.TrimEndingDirectorySeparator(Path.GetFullPath(dataDir));

        if (!string.Equals(resolved, normalizedDataDir, StringComparison.OrdinalIgnoreCase)
            && !resolved.StartsWith(normalizedDataDir + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase))
            return null;

        return resolved;
    }
}
