/*
 * Holds one record as settable properties: integer Id, text Profile, Type, InternalId, ExternalId
 * and Collection, plus nullable decimal Hash, short Purge and Created and Modified dates.
 */
namespace Quaberia.Stargate.Client.Data.QuaberiaDb;

public class Truth
{
    public int Id { get; set; }
    public string? Profile { get; set; }
    public string? Type { get; set; }
    public string? InternalId { get; set; }
    public string? ExternalId { get; set; }
    public decimal? Hash { get; set; }
    public string? Collection { get; set; }
    public short? Purge { get; set; }
    public DateTime? Created { get; set; }
    public DateTime? Modified { get; set; }
}
