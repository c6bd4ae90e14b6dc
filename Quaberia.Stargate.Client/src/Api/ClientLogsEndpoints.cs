/*
 * Exposes the client's own .log files over HTTP. One endpoint lists them newest first, with size
 * and last write time in UTC, and the other returns one file's text. Both read the folder from
 * ClientLogging:Path, or fall back to Logs under the application base directory.
 */
using Quaberia.Stargate.Common.Models;

namespace Quaberia.Stargate.Client.Api;

public static class ClientLogsEndpoints
{
    public static void MapClientLogsEndpoints(this WebApplication app)
    {
        app.MapGet("/api/client-logs", (IConfiguration config) =>
        {
            var logDir = config.GetValue<string>("ClientLogging:Path")
                         ?? Path.Combine(AppContext.BaseDirectory, "Logs");

            if (!Directory.Exists(logDir))
                return Results.Ok<ClientLogFileDto[]>([]);

            // Only the top level of the folder is searched, and only for names ending in .log.
            var files = Directory.GetFiles(logDir, "*.log")
                .Select(f =>
                {
                    var info = new FileInfo(f);
                    return new ClientLogFileDto(info.Name, info.Length, info.LastWriteTimeUtc);
                })
                .OrderByDescending(f => f.LastModified)
                .ToList();

            return Results.Ok(files);
        });

        app.MapGet("/api/client-logs/{filename}", (string filename, IConfiguration config) =>
        {
            // Names containing ".." or either slash are refused before any path is built, so only
            // a bare file name reaches Path.Combine.
            if (filename.Contains("..") || filename.Contains('/') || filename.Contains('\\'))
                return Results.BadRequest(new { error = "Invalid filename" });

            var logDir = config.GetValue<string>("ClientLogging:Path")
                         ?? Path.Combine(AppContext.BaseDirectory, "Logs");

            var path = Path.Combine(logDir, filename);
            var fullPath = Path.GetFullPath(path);
            var allowedDir = Path.GetFullPath(logDir);

            // Both sides are made absolute so that a relative configured folder still compares
            // correctly, and the comparison ignores case.
            if (!fullPath.StartsWith(allowedDir, StringComparison.OrdinalIgnoreCase))
                return Results.BadRequest(new { error = "Invalid filename" });

            if (!File.Exists(fullPath))
                return Results.NotFound(new { error = "Log file not found" });

            // FileShare.ReadWrite lets the file be read while another process still has it open
            // for writing.
            using var stream = new FileStream(fullPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            using var reader = new StreamReader(stream);
            var content = reader.ReadToEnd();

            return Results.Text(content, "text/plain");
        });
    }
}
