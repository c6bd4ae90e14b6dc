/*
 * Holds one log row: integer Id, workflow and task ids, type, optional date and job number,
 * message.
 */
namespace Quaberia.Stargate.Client.Data.QuaberiaDb;

public class Log
{
    public int Id { get; set; }
    public string? WorkflowId { get; set; }
    public string? TaskId { get; set; }
    public string? LogType { get; set; }
    public DateTime? Date { get; set; }
    public int? JobNumber { get; set; }
    public string? Message { get; set; }
}
