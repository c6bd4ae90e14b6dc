/*
 * Holds one connection as settable properties: a nullable string Id, text fields, three flags and
 * an optional expiry-notification date.
 */
namespace Quaberia.Stargate.Client.Data.QuaberiaDb;

public class Connection
{
    public string? Id { get; set; }
    public string? Data { get; set; }
    public string? Title { get; set; }
    public string? Type { get; set; }
    public bool IsDefault { get; set; }
    public DateTime? ExpiryNotificationDate { get; set; }
    public bool ExpiryNotificationSent { get; set; }
    public bool IsRemote { get; set; }
}
