namespace Quaberia.Core.Interfaces
{
    /// <summary>
    /// Marks a workflow definition: a saved list of tasks that runs as one job.
    /// </summary>
    public interface IWorkflow
    {
    }
}
