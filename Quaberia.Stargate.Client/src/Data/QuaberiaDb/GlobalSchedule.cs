/*
 * Holds an integer Id, nullable XML text and an optional creation date.
 */
namespace Quaberia.Stargate.Client.Data.QuaberiaDb;

public class GlobalSchedule
{
    public int Id { get; set; }
    public string? XmlData { get; set; }
    public DateTime? Created { get; set; }
}
