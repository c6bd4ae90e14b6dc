using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace Quaberia.Core.Forms
{
    /// <summary>
    /// Picks the kind of task from the task library and sets it up in a property grid. OK returns
    /// the task, None (DialogResult.Abort) removes it and Cancel keeps the task as it was.
    /// </summary>
    public class TaskPickerForm : Form
    {
        private readonly ListBox _lbTasks;
        private readonly PropertyGrid _propertyGrid;
        private ITask _task;

        public TaskPickerForm()
        {
            _lbTasks = new ListBox { Dock = DockStyle.Left, Width = 260, IntegralHeight = false, FormattingEnabled = true };
            _lbTasks.Format += (s, e) => e.Value = ((TaskInfo)e.ListItem).System.Name + " - " + ((TaskInfo)e.ListItem).Name;
            _lbTasks.SelectedIndexChanged += lbTasks_SelectedIndexChanged;
            if (File.Exists(RunTime.TaskLibraryFile))
            {
                foreach (TaskInfo taskInfo in SerializeHelper.Deserialize<List<TaskInfo>>(RunTime.TaskLibraryFile, "Tasks") ?? new List<TaskInfo>())
                {
                    _lbTasks.Items.Add(taskInfo);
                }
            }

            _propertyGrid = new PropertyGrid { Dock = DockStyle.Fill };
            var btnOk = new Button { Text = "&OK", DialogResult = DialogResult.OK };
            var btnNone = new Button { Text = "&None", DialogResult = DialogResult.Abort };
            var btnCancel = new Button { Text = "&Cancel", DialogResult = DialogResult.Cancel };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            buttons.Controls.AddRange(new Control[] { btnCancel, btnNone, btnOk });

            Controls.Add(_propertyGrid);
            Controls.Add(_lbTasks);
            Controls.Add(buttons);
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            ClientSize = new Size(720, 500);
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Choose a Task";
        }

        /// <summary>
        /// Set to the current task (or null); a copy of it is edited. Reads back the chosen task.
        /// </summary>
        public ITask Task
        {
            get { return _task; }
            set
            {
                if (value is Task task)
                {
                    Task copy = task.Clone();
                    copy.Id = task.Id;
                    value = copy;
                }
                _task = value;
                _propertyGrid.SelectedObject = value;
                for (int i = 0; value != null && i < _lbTasks.Items.Count; i++)
                {
                    if (((TaskInfo)_lbTasks.Items[i]).TypeName == value.GetType().FullName)
                    {
                        _lbTasks.SelectedIndex = i;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Choosing another kind of task makes a new one; the current task stays while its own kind
        /// is chosen.
        /// </summary>
        private void lbTasks_SelectedIndexChanged(object sender, EventArgs e)
        {
            var taskInfo = (TaskInfo)_lbTasks.SelectedItem;
            if (taskInfo == null || (_task != null && _task.GetType().FullName == taskInfo.TypeName))
            {
                return;
            }

            var task = (Task)Activator.CreateInstance(taskInfo.AssemblyName, taskInfo.TypeName).Unwrap();
            task.Parent = RunTime.ActiveWorkflow;
            _task = task;
            _propertyGrid.SelectedObject = task;
        }
    }
}
