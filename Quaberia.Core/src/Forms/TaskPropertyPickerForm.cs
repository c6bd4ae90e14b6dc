using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Quaberia.Core.Extensions;
using Quaberia.Core.Objects;

namespace Quaberia.Core.Forms
{
    /// <summary>
    /// Picks a property of one of the workflow's tasks (child tasks under their parents). The task
    /// being edited is left out, so it cannot point at itself.
    /// </summary>
    public class TaskPropertyPickerForm : Form
    {
        private readonly TreeView _tvProperties;
        private TaskPropertyPointer _chosenProperty;

        public TaskPropertyPickerForm(List<Task> tasks, Task task)
        {
            _tvProperties = new TreeView { Dock = DockStyle.Fill, HideSelection = false };
            AddTasks(_tvProperties.Nodes, tasks, task);

            var btnOk = new Button { Text = "&OK", DialogResult = DialogResult.OK, Enabled = false };
            var btnCancel = new Button { Text = "&Cancel", DialogResult = DialogResult.Cancel };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            buttons.Controls.AddRange(new Control[] { btnCancel, btnOk });
            _tvProperties.AfterSelect += (s, e) => btnOk.Enabled = e.Node.Tag is TaskPropertyPointer;
            _tvProperties.NodeMouseDoubleClick += (s, e) =>
            {
                if (e.Node.Tag is TaskPropertyPointer)
                {
                    DialogResult = DialogResult.OK;
                }
            };

            // Kept as the form closes: Mono's TreeView gives no selected node once the form has closed.
            FormClosing += (s, e) => _chosenProperty = DialogResult == DialogResult.OK ? _tvProperties.SelectedNode?.Tag as TaskPropertyPointer : null;

            Controls.Add(_tvProperties);
            Controls.Add(buttons);
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            ClientSize = new Size(400, 500);
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Choose a Task Property";
        }

        private static void AddTasks(TreeNodeCollection nodes, List<Task> tasks, Task excluded)
        {
            foreach (Task task in tasks)
            {
                if (task == excluded)
                {
                    continue;
                }

                TreeNode taskNode = nodes.Add(task.Name);
                foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(task))
                {
                    if (property.IsBrowsable)
                    {
                        taskNode.Nodes.Add(new TreeNode(property.DisplayName)
                        {
                            Tag = new TaskPropertyPointer { TaskId = task.Id, TaskName = task.Name, PropertyName = property.Name, PropertyFriendlyName = property.DisplayName }
                        });
                    }
                }

                List<Task> children = task.ChildTasks();
                if (children != null)
                {
                    AddTasks(taskNode.Nodes, children, excluded);
                }
            }
        }

        /// <summary>
        /// The chosen property (after the form has closed, the one chosen when it was closed with OK);
        /// setting it selects that property in the tree.
        /// </summary>
        public TaskPropertyPointer SelectedProperty
        {
            get { return _chosenProperty ?? _tvProperties.SelectedNode?.Tag as TaskPropertyPointer; }
            set
            {
                var pending = new Stack<TreeNode>();
                foreach (TreeNode node in _tvProperties.Nodes)
                {
                    pending.Push(node);
                }
                while (value != null && pending.Count > 0)
                {
                    TreeNode node = pending.Pop();
                    if (node.Tag is TaskPropertyPointer pointer && pointer.TaskId == value.TaskId && pointer.PropertyName == value.PropertyName)
                    {
                        _tvProperties.SelectedNode = node;
                        return;
                    }
                    foreach (TreeNode child in node.Nodes)
                    {
                        pending.Push(child);
                    }
                }
            }
        }
    }
}
