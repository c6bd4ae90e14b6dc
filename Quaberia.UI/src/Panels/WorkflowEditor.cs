using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Quaberia.Core;
using Quaberia.Core.Editors;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Core.UI;
using Quaberia.UI.Interface;

namespace Quaberia.UI.Panels
{
    /// <summary>
    /// The editor of an ordinary workflow: its tasks in run order, each with its child tasks under
    /// it, with their last results, and the properties of the selected task, or of the workflow when
    /// no task is selected. Tasks are added from the task library (by double-click or drop); the
    /// list's menu moves and deletes them.
    /// </summary>
    public class WorkflowEditor : UserControl, IWorkflowEditor
    {
        private readonly ListView _lvTasks = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, HideSelection = false, MultiSelect = false, AllowDrop = true };
        private readonly PropertyGrid _propertyGrid = new PropertyGrid { Dock = DockStyle.Fill };
        private Workflow _workflow;

        public WorkflowEditor()
        {
            _lvTasks.Columns.Add("Task", 220);
            _lvTasks.Columns.Add("Type", 200);
            _lvTasks.Columns.Add("Last Result", 100);
            _lvTasks.SelectedIndexChanged += (s, e) => _propertyGrid.SelectedObject = (object)SelectedTask ?? _workflow;
            _lvTasks.ContextMenuStrip = new ContextMenuStrip();
            _lvTasks.ContextMenuStrip.Items.Add("Move Up", null, (s, e) => EditTasks(tasks => tasks.MoveUp(tasks.IndexOf(SelectedTask))));
            _lvTasks.ContextMenuStrip.Items.Add("Move Down", null, (s, e) => EditTasks(tasks => tasks.MoveDown(tasks.IndexOf(SelectedTask))));
            _lvTasks.ContextMenuStrip.Items.Add("Delete", null, (s, e) => DeleteTask());
            _lvTasks.KeyDown += (s, e) => { if (e.KeyCode == Keys.Delete) DeleteTask(); };
            _lvTasks.DragEnter += (s, e) => e.Effect = e.Data.GetDataPresent(typeof(DragTreeTransport)) ? DragDropEffects.Copy : DragDropEffects.None;
            _lvTasks.DragDrop += (s, e) =>
            {
                var transport = (DragTreeTransport)e.Data.GetData(typeof(DragTreeTransport));
                AddItemFromTaskLibrary(transport.DraggedTreeNode, transport.Template);
            };
            _propertyGrid.PropertyValueChanged += (s, e) =>
            {
                IsModified = true;
                ShowTasks();
            };
            // An Add, Remove or value change in a collection dialog changes the workflow too (Mono's
            // grid raises no PropertyValueChanged after the dialog); the static handler goes with the editor.
            EventHandler collectionModified = (s, e) => IsModified = true;
            CustomCollectionEditor.CollectionModified += collectionModified;
            Disposed += (s, e) => CustomCollectionEditor.CollectionModified -= collectionModified;

            var split = new SplitContainer { Dock = DockStyle.Fill };
            split.Panel1.Controls.Add(_lvTasks);
            split.Panel2.Controls.Add(_propertyGrid);
            Controls.Add(split);
            Load += (s, e) => split.SplitterDistance = split.Width / 2;
        }

        public Workflow Workflow
        {
            get { return _workflow; }
            set
            {
                _workflow = value;
                _propertyGrid.SelectedObject = value;
                ShowTasks();
                IsModified = false;
            }
        }

        public bool IsModified { get; set; }
        public string TypeName => "workflow";
        public string RunOperationName => "Run";
        public Bitmap RunIcon => Quaberia.Core.Properties.Resources.play;

        /// <summary>
        /// The task whose properties the grid shows.
        /// </summary>
        public Task SelectedTask => _lvTasks.SelectedItems.Count == 1 ? (Task)_lvTasks.SelectedItems[0].Tag : null;

        public ITaskLibrary GetTaskLibraryControl()
        {
            return new TaskLibrary { IntegrationDirectory = RunTime.TemplateDirectory };
        }

        /// <summary>
        /// Adds the task chosen in the library (or the tasks of an integration template) to the
        /// end of the selected repeater or container, or of the list holding the selected task (the
        /// workflow when none is selected), and selects it.
        /// </summary>
        public void AddItemFromTaskLibrary(TreeNode selectedNode, object additionalData)
        {
            var tasks = new List<Task>();
            if (additionalData is Workflow template)
            {
                tasks.AddRange(template.Tasks);
            }
            else if (selectedNode.Tag is TaskInfo taskInfo)
            {
                var task = (Task)Activator.CreateInstance(taskInfo.AssemblyName, taskInfo.TypeName).Unwrap();
                task.Name = selectedNode.Text;
                tasks.Add(task);
            }

            if (_workflow.Tasks.CountTasks() + tasks.CountTasks() > RunTime.MaximumTasks)
            {
                MessageBox.Show(ParentForm,
                    "You have reached the maximum number of Tasks that you can add to a Workflow with your current license.\r\n\r\nPlease contact your vendor to obtain an upgrade.",
                    @"Quaberia Workflow", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            var target = SelectedTask is IRepeater repeater ? repeater.Tasks : ListOf(SelectedTask, _workflow.Tasks) ?? _workflow.Tasks;
            foreach (var task in tasks)
            {
                task.Parent = _workflow;
                target.Add(task);
            }

            if (tasks.Any())
            {
                IsModified = true;
                ShowTasks();
                _lvTasks.Items.Cast<ListViewItem>().Single(i => i.Tag == tasks.Last()).Selected = true;
            }
        }

        public void SetWorkflowRunningState(bool running)
        {
            Enabled = !running;
        }

        private void ShowTasks()
        {
            var selected = SelectedTask;
            _lvTasks.BeginUpdate();
            _lvTasks.Items.Clear();
            ShowTasks(_workflow.Tasks, 0, selected);
            _lvTasks.EndUpdate();
        }

        /// <summary>
        /// Lists the tasks, each followed by its child tasks indented under it.
        /// </summary>
        private void ShowTasks(List<Task> tasks, int depth, Task selected)
        {
            foreach (var task in tasks)
            {
                var item = new ListViewItem(new[] { new string(' ', 4 * depth) + task.Name, task.GetType().Name, task.LastResult.ToString() }) { Tag = task };
                _lvTasks.Items.Add(item);
                item.Selected = task == selected;
                if (task is IRepeater repeater) ShowTasks(repeater.Tasks, depth + 1, selected);
            }
        }

        /// <summary>
        /// The list (the workflow's or a repeater's or container's) that holds the task, or null.
        /// </summary>
        private static List<Task> ListOf(Task task, List<Task> tasks)
        {
            return tasks.Contains(task) ? tasks : tasks.OfType<IRepeater>().Select(r => ListOf(task, r.Tasks)).FirstOrDefault(l => l != null);
        }

        /// <summary>
        /// Removes the selected task, with its child tasks, once the user confirms.
        /// </summary>
        private void DeleteTask()
        {
            if (SelectedTask != null && MessageBox.Show(this, @"Are you sure you want to remove the selected task?", @"Quaberia Workflow", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                EditTasks(tasks => tasks.Remove(SelectedTask));
            }
        }

        /// <summary>
        /// Changes the list that holds the selected task, then shows the tasks again.
        /// </summary>
        private void EditTasks(Action<List<Task>> edit)
        {
            var tasks = ListOf(SelectedTask, _workflow.Tasks);
            if (tasks == null) return;
            edit(tasks);
            IsModified = true;
            ShowTasks();
        }
    }
}
