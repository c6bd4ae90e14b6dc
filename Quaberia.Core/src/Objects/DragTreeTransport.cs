using System;
using System.Windows.Forms;

namespace Quaberia.Core.Objects
{
    /// <summary>
    /// Marked serializable so it can travel as drag-and-drop data; ProcessId records which process
    /// started the drag.
    /// </summary>
    [Serializable]
    public class DragTreeTransport
    {
        public int ProcessId { get; set; }

        /// <summary>
        /// Node which was dragged.
        /// </summary>
        public TreeNode DraggedTreeNode { get; set; }

        /// <summary>
        /// Task associated with the node.
        /// </summary>
        public object Task { get; set; }

        /// <summary>
        /// Template associated with the node.
        /// </summary>
        public Workflow Template { get; set; }

    }
}
