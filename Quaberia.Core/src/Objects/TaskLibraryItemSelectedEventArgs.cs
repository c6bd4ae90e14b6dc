/*
 * Event data for a selected tree node, plus any extra object passed along.
 */
using System;
using System.Windows.Forms;

namespace Quaberia.Core.Objects
{
    public class TaskLibraryItemSelectedEventArgs : EventArgs
    {
        public TreeNode SelectedNode { get; set; }
        public object AdditionalData { get; set; }
    }
}
