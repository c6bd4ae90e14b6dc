/*
 * Holds one commit as settable properties: an integer Id, nullable strings and an optional date,
 * with no behavior.
 */
namespace Quaberia.Stargate.Client.Data.QuaberiaDb;

public class Commit
{
    public int Id { get; set; }
    public string? CommitId { get; set; }
    public string? Author { get; set; }
    public string? Committer { get; set; }
    public string? Message { get; set; }
    public string? WorkflowId { get; set; }
    public DateTime? Date { get; set; }
    public string? Ip { get; set; }
}
