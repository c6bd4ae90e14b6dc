/*
 * Reads the version of Quaberia.exe in the configured install path once, in the constructor, and
 * exposes it through Version.
 */
using Microsoft.Extensions.Logging;
using Quaberia.Stargate.Client.Configuration;

namespace Quaberia.Stargate.Client.Licensing;

public class QuaberiaVersionResolver
{
    private readonly string _version;

    public QuaberiaVersionResolver(ServiceConfig config, ILogger<QuaberiaVersionResolver> logger)
    {
        var exePath = Path.Combine(config.QuaberiaInstallPath, "Quaberia.exe");

        try
        {
            var fileVersionInfo = System.Diagnostics.FileVersionInfo.GetVersionInfo(exePath);
            // Falls back from FileVersion to ProductVersion, then to "unknown" when both are null.
            _version = fileVersionInfo.FileVersion ?? fileVersionInfo.ProductVersion ?? "unknown";
            logger.LogInformation("Detected Quaberia version: {Version}", _version);
        }
        catch (Exception ex)
        {
            // Any failure reading the file stops the constructor from throwing and leaves Version
            // as "unknown".
            _version = "unknown";
            logger.LogWarning(ex, "Could not read Quaberia version from {ExePath}", exePath);
        }
    }

    public string Version => _version;
}
