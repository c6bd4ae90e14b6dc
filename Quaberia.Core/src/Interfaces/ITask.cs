namespace Quaberia.Core.Interfaces
{
    using Quaberia.Core.Objects;

    /// <summary>
    /// Defines the contract for a valid core/extended task
    /// </summary>
    public interface ITask
    {

        /// <summary>
        /// Runs the task, and returns the list of output nodes to the next task, if one exists
        /// </summary>
        /// <param name="progress">A reference for status updates and cancellation</param>
        /// <param name="log">A reference for logging</param>
        /// <param name="input">The input required by the task to run</param>
        /// <returns>The output for the next chained task, or null</returns>
        QuaberiaObject Run(IProgress progress, ILog log, QuaberiaObject input, bool? parentTaskConfigurationAllowsResume = null);
    }
}
