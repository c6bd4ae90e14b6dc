using System.Globalization;
using Microsoft.Extensions.Options;
using Quaberia.Stargate.Client.Configuration;
using Quaberia.Stargate.Common.Models;

namespace Quaberia.Stargate.Client.Api;

public static class ErrorLogsEndpoints
{
    // Filename format: Quaberia.{Machine}.{User}.{yyyyMMddHHmmss}.txt, as the program's ExceptionManager writes it
    private const string TimestampFormat = "yyyyMMddHHmmss";

    /// <summary>
    /// Lists and serves the product's error log .txt files from the Logs folder under
    /// QuaberiaDataPath.
    /// </summary>
    public static void MapErrorLogsEndpoints(this WebApplication app)
    {
        app.MapGet("/api/error-logs", (IOptions<ServiceConfig> config) =>
        {
            var logDir = Path.Combine(config.Value.QuaberiaDataPath, "Logs");

            if (!Directory.Exists(logDir))
                return Results.Ok(Array.Empty<ErrorLogFileDto>());

            // Names that do not parse are dropped, so other .txt files in the folder never appear.
            // The newest timestamp comes first.
            var files = Directory.GetFiles(logDir, "*.txt")
                .Select(f => TryParseLogFile(Path.GetFileName(f)))
                .Where(f => f != null)
                .OrderByDescending(f => f!.Timestamp)
                .ToList();

            return Results.Ok(files);
        });

        app.MapGet("/api/error-logs/{filename}", (string filename, IOptions<ServiceConfig> config) =>
        {
            // Security: prevent directory traversal
            if (filename.Contains("..") || filename.Contains('/') || filename.Contains('\\'))
                return Results.BadRequest(new { error = "Invalid filename" });

            var logDir = Path.Combine(config.Value.QuaberiaDataPath, "Logs");
            var filePath = Path.Combine(logDir, filename);

            // Ensure the resolved path is within the log directory
            var fullPath = Path.GetFullPath(filePath);
            var fullLogDir = Path.GetFullPath(logDir);
            // Checks that the resolved path stays inside the log folder even after the character
            // checks above.
            if (!fullPath.StartsWith(fullLogDir, StringComparison.OrdinalIgnoreCase))
                return Results.BadRequest(new { error = "Invalid filename" });

            if (!File.Exists(fullPath))
                return Results.NotFound(new { error = "Log file not found" });

            var content = File.ReadAllText(fullPath);
            return Results.Text(content, "text/plain");
        });
    }

    /// <summary>
    /// Returns null for any name not in the expected shape, and the caller filters those out.
    /// </summary>
    private static ErrorLogFileDto? TryParseLogFile(string filename)
    {
        // Expected: Quaberia.{Machine}.{User}.{yyyyMMddHHmmss}.txt
        if (!filename.StartsWith("Quaberia.", StringComparison.OrdinalIgnoreCase) ||
            !filename.EndsWith(".txt", StringComparison.OrdinalIgnoreCase))
            return null;

        // Strip prefix "Quaberia." and suffix ".txt"
        var core = filename[9..^4];

        // Timestamp is always the last 14 chars: yyyyMMddHHmmss
        if (core.Length < 14 + 1)
            return null;

        // The timestamp is the fixed-width final 14 characters. TryParseExact with the invariant
        // culture rejects anything that is not exactly that format.
        var timestampStr = core[^14..];
        if (!DateTime.TryParseExact(timestampStr, TimestampFormat, CultureInfo.InvariantCulture,
            DateTimeStyles.None, out var timestamp))
            return null;

        // Everything before the timestamp is Machine.User (minus the trailing "." separator)
        var versionPart = core[..^15]; // strip timestamp + "." separator
        // The first dot splits the machine from the user, so a user may itself contain dots.
        // For example, "PC1.ann.lee" gives machine "PC1" and user "ann.lee". A leading dot or no
        // dot is rejected.
        var dotIdx = versionPart.IndexOf('.');
        if (dotIdx < 1)
            return null;

        var appName = versionPart[..dotIdx];
        var version = versionPart[(dotIdx + 1)..];

        // A name with nothing after the dot has no user and is rejected.
        if (string.IsNullOrEmpty(version))
            return null;

        return new ErrorLogFileDto(filename, appName, version, timestamp);
    }
}
