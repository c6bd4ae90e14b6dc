namespace Quaberia.Stargate.Client.Configuration;

/// <summary>
/// Agent settings bound through IOptions. Every default here applies when configuration leaves the
/// value out. The reconnect delays bound an exponential backoff: with base 5 and max 300, waits
/// would grow 5, 10, 20 and so on until capped at 300 seconds. LocalPort and TunnelPort must differ
/// because both listen on this machine.
/// </summary>
public class ServiceConfig
{
    /// <summary>
    /// WebSocket URL for the cloud relay server.
    /// </summary>
    public string RelayUrl { get; set; } = "wss://relay.example/tunnel/connect";

    /// <summary>
    /// License ID from the license key.
    /// </summary>
    public string LicenseId { get; set; } = string.Empty;

    /// <summary>
    /// Install token for authenticating with the relay server.
    /// </summary>
    public string InstallToken { get; set; } = string.Empty;

    /// <summary>
    /// Path to the Quaberia 3.0 ProgramData folder containing Data.db and Log.db.
    /// </summary>
    public string QuaberiaDataPath { get; set; } = @"C:\ProgramData\Quaberia Software\Quaberia\3.0";

    /// <summary>
    /// Path to the Quaberia 3.0 installation folder.
    /// </summary>
    public string QuaberiaInstallPath { get; set; } = @"C:\Program Files (x86)\Quaberia Software\Quaberia\3.0";

    /// <summary>
    /// API key for the local API.
    /// </summary>
    public string LocalApiKey { get; set; } = string.Empty;

    /// <summary>
    /// How often to send heartbeat to the relay server.
    /// </summary>
    public int HeartbeatIntervalSeconds { get; set; } = 30;

    /// <summary>
    /// Base delay for reconnection attempts (exponential backoff).
    /// </summary>
    public int ReconnectBaseDelaySeconds { get; set; } = 5;

    /// <summary>
    /// Maximum delay between reconnection attempts.
    /// </summary>
    public int ReconnectMaxDelaySeconds { get; set; } = 300;

    /// <summary>
    /// Local API port for the status endpoint on localhost.
    /// </summary>
    public int LocalPort { get; set; } = 5480;

    /// <summary>
    /// Tunnel API port reached by the relay server.
    /// </summary>
    public int TunnelPort { get; set; } = 5481;

    /// <summary>
    /// URL to the update server for checking new versions.
    /// </summary>
    public string UpdateUrl { get; set; } = string.Empty;

    /// <summary>
    /// How often to check for updates (in minutes).
    /// </summary>
    public int UpdateCheckIntervalMinutes { get; set; } = 60;
}
