using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Quaberia.Core.Objects;
using Quaberia.Tasks.Helpers;
using Quaberia.Tasks.Objects;

namespace Quaberia.Tasks.UI
{
    /// <summary>
    /// Picks the settings that each connection pair gives its own value: settings of the child
    /// tasks and workflow variables, ticked in one list.
    /// </summary>
    public class ManagedSettingsSelectionForm : Form
    {
        private CheckedListBox lstSettings;
        private Button btnOk;
        private Button btnCancel;
        private readonly List<ManagedSetting> _available = new List<ManagedSetting>();

        public ManagedSettingsSelectionForm(List<Quaberia.Core.Task> childTasks, List<Variable> workflowVariables)
        {
            InitializeComponent();
            AddTaskSettings(childTasks);
            foreach (Variable variable in workflowVariables ?? new List<Variable>())
            {
                _available.Add(new ManagedSetting { Type = ManagedSettingTypeEnum.WorklowVariable, Identifier = variable.Key, DisplayName = variable.Key });
            }
        }

        /// <summary>
        /// The ticked settings; set it before showing the form to tick those already chosen.
        /// </summary>
        public List<ManagedSetting> ManagedSettings { get; set; } = new List<ManagedSetting>();

        private void AddTaskSettings(List<Quaberia.Core.Task> tasks)
        {
            foreach (Quaberia.Core.Task task in tasks ?? new List<Quaberia.Core.Task>())
            {
                foreach ((string key, string description) in ManagedSettingsHelper.GetSettingsFromTask(task))
                {
                    _available.Add(new ManagedSetting { Type = ManagedSettingTypeEnum.TaskSetting, Identifier = ManagedSetting.BuildIdentifierForTaskSetting(task.Id, key), DisplayName = $"{task.Name} -> {description}" });
                }
                AddTaskSettings((task as Core.Interfaces.IRepeater)?.Tasks);
            }
        }

        private void ManagedSettingsSelectionForm_Load(object sender, EventArgs e)
        {
            foreach (ManagedSetting setting in _available)
            {
                lstSettings.Items.Add(new SettingItem(setting), ManagedSettings.Contains(setting));
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            ManagedSettings = lstSettings.CheckedItems.Cast<SettingItem>().Select(i => i.Setting).ToList();
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            lstSettings = new CheckedListBox { Left = 12, Top = 12, Width = 420, Height = 300, CheckOnClick = true };
            btnOk = new Button { Text = "OK", Left = 276, Top = 322, Width = 75 };
            btnCancel = new Button { Text = "Cancel", Left = 357, Top = 322, Width = 75, DialogResult = DialogResult.Cancel };
            btnOk.Click += btnOk_Click;
            Controls.AddRange(new Control[] { lstSettings, btnOk, btnCancel });
            Text = "Managed Settings";
            ClientSize = new System.Drawing.Size(444, 358);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            Load += ManagedSettingsSelectionForm_Load;
        }

        private class SettingItem
        {
            public SettingItem(ManagedSetting setting)
            {
                Setting = setting;
            }

            public ManagedSetting Setting { get; }

            public override string ToString()
            {
                return $"{Setting.Type.ToFriendlyName()}: {Setting.DisplayName}";
            }
        }
    }
}
