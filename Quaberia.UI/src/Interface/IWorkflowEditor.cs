using System.Drawing;
using System.Windows.Forms;
using Quaberia.Core;
using Quaberia.Core.Interfaces;

namespace Quaberia.UI.Interface
{
    /// <summary>
    /// An editor the designer shows for an open file: the workflow editor for workflows, the
    /// dashboard editor for dashboards.
    /// </summary>
    public interface IWorkflowEditor
    {
        /// <summary>
        /// The workflow being edited; reading it gives the workflow with the edits made so far.
        /// </summary>
        Workflow Workflow { get; set; }

        /// <summary>
        /// True once the workflow has changed since it was loaded or saved.
        /// </summary>
        bool IsModified { get; set; }

        /// <summary>
        /// What the editor edits, for titles and messages, e.g. "workflow".
        /// </summary>
        string TypeName { get; }

        /// <summary>
        /// The name of the run command, e.g. "Run".
        /// </summary>
        string RunOperationName { get; }

        Bitmap RunIcon { get; }

        /// <summary>
        /// The library the items of this editor are added from.
        /// </summary>
        ITaskLibrary GetTaskLibraryControl();

        /// <summary>
        /// Adds the item chosen in the library.
        /// </summary>
        void AddItemFromTaskLibrary(TreeNode selectedNode, object additionalData);

        /// <summary>
        /// Locks the editor while the workflow runs, and refreshes it afterwards.
        /// </summary>
        void SetWorkflowRunningState(bool running);
    }
}
