using System;
using System.Linq;
using System.Windows.Forms;

namespace Quaberia.Core.Objects
{
    public class TaskEventArgs : EventArgs
    {
        /// <summary>
        /// The task node which is the subject of the event.
        /// </summary>
        public TreeNode TaskNode { get; set; }

        /// <summary>
        /// Task info retrieved from the task node.
        /// If the node is not a task node, this value will be null.
        /// </summary>
        public TaskInfo TaskInfo
        {
            // Null for nodes whose Tag holds anything other than a TaskInfo, such as folder nodes.
            get
            {
                if (TaskNode != null && TaskNode.Tag != null
                    && TaskNode.Tag is TaskInfo)
                {
                    return TaskNode.Tag as TaskInfo;
                }

                return null;
            }
        }
    }
}
