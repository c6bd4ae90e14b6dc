using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Quaberia.Core.Extensions;
using Quaberia.Dashboards.Common.Models;
using Quaberia.Dashboards.Core.Objects;

namespace Quaberia.Dashboards.Core.UI
{
    /// <summary>
    /// The page designer: the page settings, the element types offered by an assembly, and one
    /// editor per element. OK reads the edited settings back into Dashboard.
    /// </summary>
    public class DashboardForm : Form
    {
        private readonly object[] _additionalParameters;
        private readonly TextBox txtTitle;
        private readonly ComboBox cmbStyle, cmbLayout, cmbYearStartMonth, cmbDisplay;
        private readonly ListBox lbElementTypes;
        private readonly FlowLayoutPanel elementPanel;
        private DashboardPageSettings _dashboard;

        /// <param name="elementAssembly">Its public, non-abstract BaseDashboardElement types are offered.</param>
        /// <param name="additionalParameters">Handed to each element editor.</param>
        public DashboardForm(Assembly elementAssembly, object[] additionalParameters)
        {
            _additionalParameters = additionalParameters;

            txtTitle = new TextBox { Width = 200 };
            cmbStyle = NewComboBox(typeof(StyleEnum));
            cmbLayout = NewComboBox(typeof(LayoutEnum));
            cmbYearStartMonth = NewComboBox(typeof(MonthEnum));
            cmbDisplay = NewComboBox(typeof(DisplayEnum));
            var settings = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            foreach (var (label, control) in new (string, Control)[] { ("Title", txtTitle), ("Style", cmbStyle), ("Layout", cmbLayout), ("Year Start", cmbYearStartMonth), ("Display", cmbDisplay) })
            {
                settings.Controls.Add(new Label { Text = label, AutoSize = true, Margin = new Padding(3, 6, 0, 0) });
                settings.Controls.Add(control);
            }

            lbElementTypes = new ListBox { Dock = DockStyle.Fill, DisplayMember = nameof(DashboardElementInfo.TypeName), IntegralHeight = false };
            foreach (var type in elementAssembly.GetTypes().Where(t => t.IsPublic && !t.IsAbstract && typeof(BaseDashboardElement).IsAssignableFrom(t)))
            {
                lbElementTypes.Items.Add(new DashboardElementInfo(type));
            }
            var btnAdd = new Button { Text = "&Add", Dock = DockStyle.Bottom };
            btnAdd.Click += (s, e) => AddElement();
            lbElementTypes.DoubleClick += (s, e) => AddElement();
            var typesPanel = new Panel { Dock = DockStyle.Left, Width = 200 };
            typesPanel.Controls.Add(lbElementTypes);
            typesPanel.Controls.Add(btnAdd);

            elementPanel = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true };

            var btnOk = new Button { Text = "&OK", DialogResult = DialogResult.OK };
            var btnCancel = new Button { Text = "&Cancel", DialogResult = DialogResult.Cancel };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            buttons.Controls.AddRange(new Control[] { btnCancel, btnOk });

            Controls.Add(elementPanel);
            Controls.Add(typesPanel);
            Controls.Add(settings);
            Controls.Add(buttons);
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            ClientSize = new Size(960, 640);
            StartPosition = FormStartPosition.CenterParent;
            Text = "Dashboard Designer";
            FormClosing += (s, e) => { if (DialogResult == DialogResult.OK) ReadDashboard(); };
        }

        /// <summary>
        /// The settings edited; after OK, the edited copy.
        /// </summary>
        public DashboardPageSettings Dashboard
        {
            get { return _dashboard; }
            set
            {
                _dashboard = value;
                txtTitle.Text = value.Title;
                cmbStyle.SelectedValue = (int)value.Style;
                cmbLayout.SelectedValue = (int)value.Layout;
                cmbYearStartMonth.SelectedValue = (int)value.YearStartMonth;
                cmbDisplay.SelectedValue = (int)value.Display;
                elementPanel.Controls.Clear();
                foreach (var element in value.Elements)
                {
                    ShowElement(element);
                }
            }
        }

        private static ComboBox NewComboBox(Type enumType)
        {
            var comboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 110 };
            comboBox.SetEnumDataSource(enumType);
            return comboBox;
        }

        /// <summary>
        /// Adds an element of the chosen type while the layout has room for it.
        /// </summary>
        private void AddElement()
        {
            if (lbElementTypes.SelectedItem is DashboardElementInfo info)
            {
                if (elementPanel.Controls.Count >= ((LayoutEnum)cmbLayout.SelectedValue).GetMaxElements())
                {
                    MessageBox.Show(this, "The layout has no room for another element.", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                ShowElement((BaseDashboardElement)Activator.CreateInstance(info.Type));
            }
        }

        private void ShowElement(BaseDashboardElement element)
        {
            var editor = new BaseDashboardElementEditorV2(_additionalParameters) { Element = element };
            editor.CloseClicked += (s, e) => elementPanel.Controls.Remove((Control)s);
            elementPanel.Controls.Add(editor);
        }

        private void ReadDashboard()
        {
            _dashboard = new DashboardPageSettings
            {
                Title = txtTitle.Text,
                Style = (StyleEnum)cmbStyle.SelectedValue,
                Layout = (LayoutEnum)cmbLayout.SelectedValue,
                YearStartMonth = (MonthEnum)cmbYearStartMonth.SelectedValue,
                Display = (DisplayEnum)cmbDisplay.SelectedValue,
                Elements = elementPanel.Controls.Cast<BaseDashboardElementEditorV2>().Select(e => e.Element).ToList()
            };
        }
    }
}
