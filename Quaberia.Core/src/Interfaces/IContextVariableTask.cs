namespace Quaberia.Core.Interfaces
{
    using System.Collections.Generic;

    /// <summary>
    /// Contract for a task the which use context variables 
    /// </summary>
    public interface IContextVariableTask
    {
        /// <summary>
        /// Gets a list of context names this task uses
        /// </summary>
        /// <returns>A list of context names</returns>
        IEnumerable<string> GetContextVariableNames();
    }
}
