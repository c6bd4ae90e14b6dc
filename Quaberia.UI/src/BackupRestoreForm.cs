/*
 * Shows a modal dialog that either backs up the workflows and data to a .zip file or restores them
 * from one, chosen once by the constructor flag. The user picks a path by typing or browsing, and
 * OK checks it and hands it to the backup or restore routine along with the progress bar so the
 * helper can report progress. A successful backup closes the dialog. A successful restore closes
 * it and restarts the application. Escape, Cancel and the help button give the other ways out.
 */
namespace Quaberia.UI
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
    using Quaberia.Core;
    using Quaberia.Core.Database;
    using Quaberia.Core.Helpers;

    public class BackupRestoreForm : Form
    {
        /// <summary>
        /// Set only in the constructor; picks the dialog texts, whether Browse opens a save or open
        /// dialog, and whether OK runs a backup or a restore.
        /// </summary>
        private bool backupMode;

        #region Constants

        private const string BACKUP_MESSAGE = "Please specify the file you would like to backup your workflows and data to.";
        private const string BACKUP_TITLE = "Backup";
        private const string RESTORE_MESSAGE = "Please specify the file you would like to restore your workflows and data from.";
        private const string RESTORE_TITLE = "Restore";

        #endregion

        private IContainer components = null;

        #region Constructors/Destructors

        public BackupRestoreForm(bool backup)
        {
            // Must come before the text assignments below, because the labels and text box are
            // created inside InitializeComponent.
            InitializeComponent();

            this.backupMode = backup;

            if (backup)
            {
                this.Text = "Quaberia Backup";
                this.labelMessage.Text = BackupRestoreForm.BACKUP_MESSAGE;
                this.lblTitle.Text = BACKUP_TITLE;

                // Prefills a name in the user's personal documents folder, stamped with today's
                // date in year-month-day order, so OK works without browsing; restore mode leaves
                // the box empty.
                this.txtFile.Text = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\Quaberia Backup " + DateTime.Now.ToString("yyyy-MM-dd") + ".zip";
            }
            else
            {
                this.Text = "Quaberia Restore";
                this.labelMessage.Text = BackupRestoreForm.RESTORE_MESSAGE;
                this.lblTitle.Text = RESTORE_TITLE;
            }
        }

        private Button btnBrowse;

        private Button btnCancel;

        private Button btnOk;

        private Label label3;

        private TextBox txtFile;

        #endregion

        private Label labelMessage;

        private Panel panel1;
        private Label lblTitle;
        /// <summary>
        /// Passed to BackupRestoreHelper so the long-running backup or restore can update its value
        /// and text.
        /// </summary>
        private Quaberia.Core.UI.BaseProgressBar baseProgressBar1;

        #region Event Handling

        /// <summary>
        /// Handle the 'OK' button being clicked on the backup/restore dialog.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            try
            {
                string filename = txtFile.Text;

                // Empty text ends here with a message, before any progress or cursor change.
                if (String.IsNullOrEmpty(filename))
                {
                    MessageBox.Show(this, "You have not specified a file.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // An exact, case-sensitive comparison: "data.zip" passes, while "data.ZIP" or a
                // name with no extension (which gives "") is rejected.
                if (Path.GetExtension(filename) != ".zip")
                {
                    MessageBox.Show(this, "The file should be in .zip format", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                if (this.backupMode)
                {
                    this.RunBackup(filename);
                }
                else
                {
                    this.RunRestore(filename);
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(this, "The following error occured: " + exception.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Runs on every path out, including early returns and exceptions, so a wait cursor
                // set by RunBackup never stays on.
                Cursor.Current = Cursors.Arrow;
            }
        }

        /// <summary>
        /// Run the 'backup' process.
        /// </summary>
        private void RunBackup(string file)
        {

            // Resets the bar first, so a second run after a failed attempt starts again from zero.
            baseProgressBar1.SetProgress(0);
            baseProgressBar1.SetText("Backup started");

            string path = Path.GetDirectoryName(file);

            // A bare file name such as "b.zip" has no directory part; it is then placed at the
            // root of C:, giving "C:\b.zip".
            if (String.IsNullOrEmpty(path))
            {
                path = "C:\\";
                file = Path.Combine(path, file);
            }

            if (Directory.Exists(path))
            {
                baseProgressBar1.SetText("Found " + path);

                Cursor.Current = Cursors.WaitCursor;

                // When the helper returns false, no message is shown here and the dialog stays
                // open for another try.
                if (BackupRestoreHelper.Backup(file, baseProgressBar1))
                {
                    baseProgressBar1.SetProgress(100);

                    MessageBox.Show(this, "Data successfully backed up to '" + file + "'.", BackupRestoreForm.BACKUP_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    Close();

                }

            }
            else
            {
                MessageBox.Show(this, "The directory '" + path + "' does not exist.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Perform the 'restore' process.
        /// </summary>
        private void RunRestore(string file)
        {
            // A file that fails the helper's check gives no message here, and nothing is closed or
            // overwritten.
            if (BackupRestoreHelper.CheckBackupFile(file))
            {
                if (MessageBox.Show(this, "Existing workflows and data files will be overwritten by those contained in the backup file. " +
                    "Any new workflows or data files created since this backup was made will not be affected.\n\nAre you sure you want to " +
                    "contine?", "Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
                {
                    

                    baseProgressBar1.SetProgress(0);
                    baseProgressBar1.SetText("Starting restore...");

                    // Every database connection is closed before the backup's files are written.
                    DatabaseConnectionManager.Instance.CloseAllConnections();

                    if (BackupRestoreHelper.Restore(file, baseProgressBar1))
                    {
                        MessageBox.Show(this, "Successfully restored data from the backup file. Quaberia will now restart.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        Close();
                        // Closing first and then restarting makes the application start again, so
                        // it opens its connections anew after the restore.
                        Application.Restart();
                    }

                    
                }
            }
        }

        /// <summary>
        /// Browse for file to backup to/restore from.
        /// </summary>
        private void btnBrowse_Click(object sender, EventArgs e)
        {
            FileDialog fileDialog;

            if (this.backupMode)
            {
                fileDialog = new SaveFileDialog();
            }
            else
            {
                fileDialog = new OpenFileDialog();
            }

            // Only .zip files are listed, in line with the extension check done on OK.
            fileDialog.Filter = "Zip files (.zip)|*.zip";

            if (fileDialog.ShowDialog() == DialogResult.OK)
            {
                // Cancelling the file dialog leaves the current path unchanged.
                txtFile.Text = fileDialog.FileName;
            }
        }

      

        #endregion

        /// <summary>
        /// Cancel button clicked
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Setting DialogResult lets a caller that opened the form with ShowDialog see that the
            // user cancelled.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// The same Escape check is wired to the form, the text box and both buttons, because key
        /// events go to the control that has focus.
        /// </summary>
        private void BackupRestoreForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                this.Close();
            }
        }

        private void btnCancel_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                this.Close();
            }
        }

        private void btnOk_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                this.Close();
            }
        }

        private void txtFile_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                this.Close();
            }
        }

        private void BackupRestoreForm_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            // Opens the online help page on backing up data in the system's default handler.
            Process.Start("https://docs.vendor.example/workflow/documentation/" + "52-backing-up-your-data");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and lays out the controls and wires every event handler above to its control and
        /// to the form.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(BackupRestoreForm));
            this.btnBrowse = new Button();
            this.btnCancel = new Button();
            this.btnOk = new Button();
            this.label3 = new Label();
            this.txtFile = new TextBox();
            this.labelMessage = new Label();
            this.panel1 = new Panel();
            this.lblTitle = new Label();
            this.baseProgressBar1 = new Quaberia.Core.UI.BaseProgressBar();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnBrowse
            // 
            this.btnBrowse.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnBrowse.Location = new Point(412, 72);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new Size(80, 24);
            this.btnBrowse.TabIndex = 19;
            this.btnBrowse.Text = "Browse";
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new EventHandler(this.btnBrowse_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.Location = new Point(412, 159);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(80, 24);
            this.btnCancel.TabIndex = 16;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.btnCancel.KeyDown += new KeyEventHandler(this.btnCancel_KeyDown);
            // 
            // btnOk
            // 
            this.btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOk.Location = new Point(332, 159);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(74, 24);
            this.btnOk.TabIndex = 21;
            this.btnOk.Text = "Ok";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            this.btnOk.KeyDown += new KeyEventHandler(this.btnOk_KeyDown);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(4, 77);
            this.label3.Name = "label3";
            this.label3.Size = new Size(23, 13);
            this.label3.TabIndex = 18;
            this.label3.Text = "File";
            // 
            // txtFile
            // 
            this.txtFile.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtFile.Location = new Point(35, 74);
            this.txtFile.Name = "txtFile";
            this.txtFile.Size = new Size(371, 20);
            this.txtFile.TabIndex = 17;
            this.txtFile.KeyDown += new KeyEventHandler(this.txtFile_KeyDown);
            // 
            // labelMessage
            // 
            this.labelMessage.AutoSize = true;
            this.labelMessage.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.labelMessage.Location = new Point(5, 40);
            this.labelMessage.Name = "labelMessage";
            this.labelMessage.Size = new Size(354, 13);
            this.labelMessage.TabIndex = 20;
            this.labelMessage.Text = "Please specify the file you would like to backup your data to.";
            // 
            // panel1
            // 
            this.panel1.BackColor = Color.White;
            this.panel1.Controls.Add(this.lblTitle);
            this.panel1.Controls.Add(this.labelMessage);
            this.panel1.Location = new Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(499, 63);
            this.panel1.TabIndex = 23;
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new Font("Microsoft Sans Serif", 14F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.ForeColor = SystemColors.ControlDark;
            this.lblTitle.Location = new Point(3, 9);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new Size(73, 24);
            this.lblTitle.TabIndex = 21;
            this.lblTitle.Text = "Backup";
            // 
            // baseProgressBar1
            // 
            this.baseProgressBar1.Location = new Point(0, 100);
            this.baseProgressBar1.Name = "baseProgressBar1";
            this.baseProgressBar1.Size = new Size(499, 48);
            this.baseProgressBar1.TabIndex = 24;
            // 
            // BackupRestoreForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(499, 195);
            this.Controls.Add(this.baseProgressBar1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtFile);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.HelpButton = true;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BackupRestoreForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Backup Restore Form";
            this.HelpButtonClicked += new CancelEventHandler(this.BackupRestoreForm_HelpButtonClicked);
            this.KeyDown += new KeyEventHandler(this.BackupRestoreForm_KeyDown);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
