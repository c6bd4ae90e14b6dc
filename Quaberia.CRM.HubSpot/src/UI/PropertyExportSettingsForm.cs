using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Quaberia.CRM.HubSpot.Api;
using Quaberia.CRM.HubSpot.Helpers;
using Quaberia.CRM.HubSpot.Objects;

namespace Quaberia.CRM.HubSpot.UI
{
    /// <summary>
    /// Chooses the properties of one object type to export: all of them (optionally with the hidden
    /// and archived ones) or the ones ticked in the list, which HubSpot's property definitions fill.
    /// </summary>
    internal class PropertyExportSettingsForm : Form
    {
        private CheckBox chkExportAll;
        private CheckBox chkIncludeHidden;
        private CheckBox chkIncludeArchived;
        private CheckedListBox lstProperties;
        private Button btnOK;
        private Button btnCancel;

        public PropertyExportSettingsForm(PropertyExportSettings setting, string objectType, HubSpotApiClient apiClient, PropertyHelper propertyHelper)
        {
            InitializeComponent();
            Text = $"Properties of {ObjectTypeHelper.GetNamePlural(objectType, apiClient.Schemas)}";

            chkExportAll.Checked = setting.ExportAll;
            chkIncludeHidden.Checked = setting.IncludeHidden;
            chkIncludeArchived.Checked = setting.IncludeArchived;

            // Every property is listed by its API name, sorted by label, with the saved ones ticked.
            foreach (var property in propertyHelper.GetProperties(objectType, apiClient.Properties, apiClient.Schemas).OrderBy(p => p.Label))
            {
                lstProperties.Items.Add(property.Name, setting.SelectedProperties.Contains(property.Name));
            }
            UpdateEnabled(this, EventArgs.Empty);
        }

        public PropertyExportSettings GetPropertyExportSettings()
        {
            return new PropertyExportSettings
            {
                ExportAll = chkExportAll.Checked,
                IncludeHidden = chkIncludeHidden.Checked,
                IncludeArchived = chkIncludeArchived.Checked,
                SelectedProperties = lstProperties.CheckedItems.Cast<string>().ToList()
            };
        }

        private void UpdateEnabled(object sender, EventArgs e)
        {
            chkIncludeHidden.Enabled = chkIncludeArchived.Enabled = chkExportAll.Checked;
            lstProperties.Enabled = !chkExportAll.Checked;
        }

        private void InitializeComponent()
        {
            this.chkExportAll = new CheckBox { Text = "Export all properties", Location = new Point(12, 12), AutoSize = true };
            this.chkIncludeHidden = new CheckBox { Text = "Include hidden properties", Location = new Point(30, 35), AutoSize = true };
            this.chkIncludeArchived = new CheckBox { Text = "Include archived properties", Location = new Point(30, 58), AutoSize = true };
            this.lstProperties = new CheckedListBox
            {
                Location = new Point(12, 84),
                Size = new Size(360, 300),
                CheckOnClick = true,
                Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right
            };
            this.btnOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(216, 394), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            this.btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(297, 394), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            this.chkExportAll.CheckedChanged += new EventHandler(this.UpdateEnabled);

            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(384, 429);
            this.Controls.AddRange(new Control[] { this.chkExportAll, this.chkIncludeHidden, this.chkIncludeArchived, this.lstProperties, this.btnOK, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            this.StartPosition = FormStartPosition.CenterParent;
        }
    }
}
