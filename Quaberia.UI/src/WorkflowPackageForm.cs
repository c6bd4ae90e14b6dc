using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Quaberia.Core;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;

namespace Quaberia.UI
{
    /// <summary>
    /// Imports a workflow package (.wpk) into a library folder, or exports a workflow or
    /// dashboard with its data and connections to a package.
    /// </summary>
    public class WorkflowPackageForm : Form
    {
        private readonly bool _import;
        private readonly ILog _log;
        private readonly TextBox _txtPackage = new TextBox { Dock = DockStyle.Top };

        public WorkflowPackageForm(bool import, ILog log)
        {
            _import = import;
            _log = log;

            var btnBrowse = new Button { Text = "&Browse...", Dock = DockStyle.Top };
            var btnOk = new Button { Text = import ? "&Import" : "&Export", Dock = DockStyle.Bottom };
            btnBrowse.Click += (s, e) => Browse();
            btnOk.Click += (s, e) => Run();
            Controls.Add(btnBrowse);
            Controls.Add(_txtPackage);
            Controls.Add(new Label { Text = "Workflow package:", Dock = DockStyle.Top });
            Controls.Add(btnOk);
            ClientSize = new Size(420, 110);
            StartPosition = FormStartPosition.CenterParent;
            Text = import ? "Import Workflow" : "Export Workflow";
        }

        /// <summary>
        /// The library folder an import goes into.
        /// </summary>
        public string DestinationFolder { get; set; }

        /// <summary>
        /// The workflow package to import, or to export to.
        /// </summary>
        public string PackageFile { get => _txtPackage.Text; set => _txtPackage.Text = value; }

        /// <summary>
        /// The workflow or dashboard an export packages.
        /// </summary>
        public string WorkflowFile { get; set; }

        private void Browse()
        {
            var filter = "Workflow packages (*" + Consts.WorkflowPackageExtension + ")|*" + Consts.WorkflowPackageExtension;
            using (FileDialog dialog = _import ? (FileDialog)new OpenFileDialog { Filter = filter } : new SaveFileDialog { Filter = filter, FileName = Path.GetFileNameWithoutExtension(WorkflowFile) + Consts.WorkflowPackageExtension })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    _txtPackage.Text = dialog.FileName;
                }
            }
        }

        private void Run()
        {
            var worker = new BackgroundWorker { WorkerReportsProgress = true };
            try
            {
                if (_import)
                {
                    // An existing workflow of the same name is overwritten only when the user agrees.
                    if (WorkflowPackageHelper.WorkflowFileAlreadyExists(_txtPackage.Text, DestinationFolder, out string name, out string folder) &&
                        MessageBox.Show(this, string.Format("The workflow '{0}' already exists in '{1}'. Do you want to overwrite it?", name, folder), Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                    {
                        return;
                    }
                    // A workflow Id used by another workflow is replaced by a new one.
                    WorkflowPackageHelper.ImportWorkflow(_txtPackage.Text, DestinationFolder, worker, WorkflowPackageHelper.WorkflowIdAlreadyExists(_txtPackage.Text, DestinationFolder, out _));
                }
                else
                {
                    WorkflowPackageHelper.ExportWorkflow(WorkflowFile, _txtPackage.Text, worker, _log);
                }
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
