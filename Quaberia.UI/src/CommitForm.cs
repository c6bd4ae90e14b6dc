/*
 * Runs a repository commit once the form is displayed, handing its label, log list and progress
 * bar to RepositoryHelper.FullCommit, then shows the returned message in the log and label.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Quaberia.Core.Helpers;

namespace Quaberia.UI
{
    public partial class CommitForm : Form
    {
        /// <summary>
        /// Passed straight to FullCommit; the parameterless constructor sets it to true.
        /// </summary>
        bool _initial;

        public CommitForm()
        {
            InitializeComponent();
            this._initial = true;
        }

        public CommitForm(bool initial)
        {
            InitializeComponent();
            this._initial = initial;
        }

        /// <summary>
        /// Shown fires after first display, so the commit starts once the controls are visible.
        /// </summary>
        private void InitialCommitForm_Shown(object sender, EventArgs e)
        {
            Commit();
        }

        private void InitialCommitForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if(this.pbCommitProgress.Value != 100)
            {
                MessageBox.Show("You cannot close the form until the initial commit has completed.");
            }
        }

        void Commit()
        {
            string result = RepositoryHelper.FullCommit(_initial, ref this.lbCommitLog, ref this.lblCommitting, ref this.pbCommitProgress);
            // Messages containing "Error" go only to the label, not the log.
            if(!result.Contains("Error"))
            {
                int i = this.lbCommitLog.Items.Add(result);
                this.lbCommitLog.SelectedIndex = i;
            }

            // A 150-character message becomes its first 100 characters plus "...".
            result = (result.Length > 100) ? result.Substring(0, 100) + "..." : result;
            lblCommitting.Text = result ?? "";
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Escape with no modifier calls Close, which raises FormClosing like any other close.
            if (keyData == (Keys.Escape) && ModifierKeys == Keys.None)
            {
                this.Close();
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
    }
}
