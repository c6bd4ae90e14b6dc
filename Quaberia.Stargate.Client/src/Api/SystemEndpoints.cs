/*
 * Maps GET /api/system, a snapshot of the host and this process taken fresh on each request. It
 * combines the assembly version, the version reported by QuaberiaVersionResolver, machine and
 * runtime details, process memory and uptime, and the TunnelAgent's connection flag. Nothing is
 * cached: every call re-reads the current process and the assembly attributes.
 */
using System.Diagnostics;
using System.Reflection;
using Quaberia.Stargate.Client.Licensing;
using Quaberia.Stargate.Client.Tunnel;

namespace Quaberia.Stargate.Client.Api;

public static class SystemEndpoints
{
    public static void MapSystemEndpoints(this WebApplication app)
    {
        app.MapGet("/api/system", (TunnelAgent tunnel, QuaberiaVersionResolver quaberiaVersion) =>
        {
            var process = Process.GetCurrentProcess();
            // Tries the informational version first, then the assembly version, and falls back to
            // "0.0.0" when neither is present, so the later IndexOf call always has a non-null
            // string.
            var version = Assembly.GetExecutingAssembly()
                .GetCustomAttribute<AssemblyInformationalVersionAttribute>()?.InformationalVersion
                ?? Assembly.GetExecutingAssembly().GetName().Version?.ToString()
                ?? "0.0.0";

            // Strip the build-metadata suffix so we report the plain semver.
            var plus = version.IndexOf('+');
            // For example, "1.4.2+abc123" becomes "1.4.2"; a version with no '+' is left as it is.
            if (plus >= 0) version = version[..plus];

            // MemoryUsageMb uses integer division, so a working set of 157,286,399 bytes reports
            // 149. Uptime is the difference between UTC now and the process start time converted
            // to UTC.
            return Results.Ok(new
            {
                Version = version,
                QuaberiaVersion = quaberiaVersion.Version,
                MachineName = Environment.MachineName,
                OsVersion = Environment.OSVersion.ToString(),
                ProcessorCount = Environment.ProcessorCount,
                MemoryUsageMb = process.WorkingSet64 / (1024 * 1024),
                Uptime = DateTime.UtcNow - process.StartTime.ToUniversalTime(),
                TunnelConnected = tunnel.IsConnected,
                DotNetVersion = Environment.Version.ToString(),
            });
        });
    }
}
