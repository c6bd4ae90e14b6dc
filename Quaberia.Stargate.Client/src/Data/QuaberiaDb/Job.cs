/*
 * Holds one job as settable properties: integer Id, workflow id, optional start and end dates,
 * result text.
 */
namespace Quaberia.Stargate.Client.Data.QuaberiaDb;

public class Job
{
    public int Id { get; set; }
    public string? WorkflowId { get; set; }
    public DateTime? StartDate { get; set; }
    public DateTime? EndDate { get; set; }
    public string? Result { get; set; }
}
