/*
 * Holds one job item: integer Id and JobNumber, task name, optional start and end dates, result
 * text, and nullable in, out and error counts.
 */
namespace Quaberia.Stargate.Client.Data.QuaberiaDb;

public class JobItem
{
    public int Id { get; set; }
    public int JobNumber { get; set; }
    public string? TaskName { get; set; }
    public DateTime? StartDate { get; set; }
    public DateTime? EndDate { get; set; }
    public string? Result { get; set; }
    public int? InCount { get; set; }
    public int? OutCount { get; set; }
    public int? ErrorCount { get; set; }
}
