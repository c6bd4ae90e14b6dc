using System.Collections.Generic;
using Quaberia.Core.Extensions;

namespace Quaberia.Tasks.Helpers
{
    #region HashCodeHelper Class

    /// <summary>
    /// Hashes a list of child tasks, so that values kept for those tasks can be told from values
    /// kept for another list.
    /// </summary>
    internal static class HashCodeHelper
    {
        /// <summary>
        /// A hash of the Ids of the tasks and of their child tasks, in order. It is the same on
        /// every run and runtime for the same tasks, as it does not use string.GetHashCode.
        /// </summary>
        internal static int CalculateHashCode(List<Quaberia.Core.Task> tasks)
        {
            unchecked
            {
                int hash = 17;
                foreach (Quaberia.Core.Task task in tasks)
                {
                    foreach (char c in task.Id ?? string.Empty)
                    {
                        hash = hash * 31 + c;
                    }
                    List<Quaberia.Core.Task> children = task.ChildTasks();
                    if (children != null)
                    {
                        hash = hash * 31 + CalculateHashCode(children);
                    }
                }
                return hash;
            }
        }
    }

    #endregion HashCodeHelper Class
}
