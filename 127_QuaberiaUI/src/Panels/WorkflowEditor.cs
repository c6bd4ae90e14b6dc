using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Quaberia.Core;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Core.UI;
using Quaberia.UI.Interface;

namespace Quaberia.UI.Panels
{
    /// <summary>
    /// The editor of an ordinary workflow: its tasks in run order with their last results, and the
    /// properties of the selected task. Tasks are added from the task library.
    /// </summary>
    public class WorkflowEditor : UserControl, IWorkflowEditor
    {
        private readonly ListView _lvTasks = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, HideSelection = false, MultiSelect = false };
        private readonly PropertyGrid _propertyGrid = new PropertyGrid { Dock = DockStyle.Fill };
        private Workflow _workflow;

        public WorkflowEditor()
        {
            _lvTasks.Columns.Add("Task", 220);
            _lvTasks.Columns.Add("Type", 200);
            _lvTasks.Columns.Add("Last Result", 100);
            _lvTasks.SelectedIndexChanged += (s, e) => _propertyGrid.SelectedObject = SelectedTask;
            _propertyGrid.PropertyValueChanged += (s, e) =>
            {
                IsModified = true;
                ShowTasks();
            };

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
                _propertyGrid.SelectedObject = null;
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
            return new TaskLibrary();
        }

        /// <summary>
        /// Adds the task chosen in the library (or the tasks of an integration template) to the
        /// end of the workflow and selects it.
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

            foreach (var task in tasks)
            {
                task.Parent = _workflow;
                _workflow.Tasks.Add(task);
            }

            if (tasks.Any())
            {
                IsModified = true;
                ShowTasks();
                _lvTasks.Items[_lvTasks.Items.Count - 1].Selected = true;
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
            foreach (var task in _workflow.Tasks)
            {
                var item = new ListViewItem(new[] { task.Name, task.GetType().Name, task.LastResult.ToString() }) { Tag = task };
                _lvTasks.Items.Add(item);
                item.Selected = task == selected;
            }
            _lvTasks.EndUpdate();
        }
    }
}
