using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Quaberia.Internet.Email.Objects.IntegrationReporting;

namespace Quaberia.Internet.Email.UI {
    /// <summary>
    /// Edits a custom file format: its name, its namespaces and the one data type a custom format
    /// has (record XPath and error XPath).
    /// </summary>
    public class IntegrationReportCustomFileFormatForm : Form {
        readonly TextBox txtName = new TextBox { Dock = DockStyle.Fill };
        readonly TextBox txtDataType = new TextBox { Dock = DockStyle.Fill };
        readonly TextBox txtRecordXPath = new TextBox { Dock = DockStyle.Fill };
        readonly TextBox txtErrorXPath = new TextBox { Dock = DockStyle.Fill };
        readonly DataGridView dgvNamespaces = new DataGridView { Dock = DockStyle.Fill };

        /// <summary>
        /// Each get builds a new format from the form; the fields of the format's data type are kept
        /// from the format last set.
        /// </summary>
        public FileFormat FileFormat {
            get {
                return new FileFormat {
                    Name = txtName.Text,
                    DefaultNamespaces = dgvNamespaces.Rows.Cast<DataGridViewRow>().Where(row => !row.IsNewRow).Select(row => new Namespace {
                        Prefix = (row.Cells[0].Value ?? string.Empty).ToString(),
                        Uri = (row.Cells[1].Value ?? string.Empty).ToString()
                    }).ToList(),
                    DataTypes = new List<DataType> {
                        new DataType { Name = txtDataType.Text, RecordXPath = txtRecordXPath.Text, ErrorXPath = txtErrorXPath.Text, DefaultFields = _defaultFields }
                    }
                };
            }

            set {
                var dataType = value.DataTypes?.FirstOrDefault() ?? new DataType();
                txtName.Text = value.Name;
                txtDataType.Text = dataType.Name;
                txtRecordXPath.Text = dataType.RecordXPath;
                txtErrorXPath.Text = dataType.ErrorXPath;
                _defaultFields = dataType.DefaultFields ?? new List<Field>();

                dgvNamespaces.Rows.Clear();
                foreach (var ns in value.DefaultNamespaces ?? new List<Namespace>()) {
                    dgvNamespaces.Rows.Add(ns.Prefix, ns.Uri);
                }
            }
        }

        List<Field> _defaultFields = new List<Field>();

        public IntegrationReportCustomFileFormatForm() {
            Text = "Custom File Format";
            Width = 560;
            Height = 380;
            StartPosition = FormStartPosition.CenterParent;

            dgvNamespaces.Columns.Add("Prefix", "Namespace Prefix");
            dgvNamespaces.Columns.Add("Uri", "Namespace URI");
            dgvNamespaces.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2 };
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 110));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            AddRow(layout, "Format Name", txtName);
            AddRow(layout, "Data Type", txtDataType);
            AddRow(layout, "Record XPath", txtRecordXPath);
            AddRow(layout, "Error XPath", txtErrorXPath);
            AddRow(layout, "Namespaces", dgvNamespaces);

            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 35 };
            var btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var btnOk = new Button { Text = "Ok", DialogResult = DialogResult.OK };
            buttons.Controls.AddRange(new Control[] { btnCancel, btnOk });

            Controls.Add(layout);
            Controls.Add(buttons);
            AcceptButton = btnOk;
            CancelButton = btnCancel;
        }

        /// <summary>
        /// Text boxes take their own height; the namespace grid fills the rest.
        /// </summary>
        static void AddRow(TableLayoutPanel layout, string label, Control control) {
            layout.RowStyles.Add(new RowStyle(control is DataGridView ? SizeType.Percent : SizeType.AutoSize, 100));
            layout.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left });
            layout.Controls.Add(control);
        }
    }
}
