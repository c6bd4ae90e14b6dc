using System;
using System.IO;
using System.Windows.Forms;
using Quaberia.Core;
using Quaberia.Tasks.Objects;

namespace Quaberia.Tasks.UI
{
    /// <summary>
    /// Edits the XSLT file of an auto mapper configuration as text. OK saves the file; Cancel
    /// leaves it as it was.
    /// </summary>
    public class XsltEditorForm : Form
    {
        private TextBox txtXslt;
        private Button btnOk;
        private Button btnCancel;
        private readonly string _path;

        public XsltEditorForm(AutoMapperConfig mapping)
        {
            _path = mapping.XsltPath;
            InitializeComponent();
            Text = mapping.XsltName;
            txtXslt.Text = File.ReadAllText(_path, RunTime.DefaultEncoding);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            File.WriteAllText(_path, txtXslt.Text, RunTime.DefaultEncoding);
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            txtXslt = new TextBox { Multiline = true, ScrollBars = ScrollBars.Both, WordWrap = false, AcceptsTab = true, Left = 12, Top = 12, Width = 760, Height = 500, Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right, Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericMonospace, 9F) };
            btnOk = new Button { Text = "OK", Left = 616, Top = 522, Width = 75, Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            btnCancel = new Button { Text = "Cancel", Left = 697, Top = 522, Width = 75, Anchor = AnchorStyles.Bottom | AnchorStyles.Right, DialogResult = DialogResult.Cancel };
            btnOk.Click += btnOk_Click;
            Controls.AddRange(new Control[] { txtXslt, btnOk, btnCancel });
            ClientSize = new System.Drawing.Size(784, 558);
            StartPosition = FormStartPosition.CenterParent;
            CancelButton = btnCancel;
        }
    }
}
