/*
 * Provides a find-and-replace dialog bound to one Scintilla editor, and every action works through
 * the editor's target range: set TargetStart/TargetEnd, call SearchInTarget, then act on the range
 * the search leaves behind. Find Next and Replace Next search from the caret to the end and wrap
 * to the top once. Find All and Replace All scan the whole text in a loop. Find All highlights
 * each hit with the indicator number passed in. ClearIndicator removes those highlights whenever
 * the query changes, a new full scan begins, or the dialog closes.
 */
using ScintillaNET;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Quaberia.Core.UI
{
    public class ScintillaFindForm : Form
    {
        private ScintillaNET.Scintilla _scintilla;

        /// <summary>
        /// Indicator number used for Find All highlights; ClearIndicator makes it the editor's
        /// current indicator, and Scintilla's IndicatorFillRange draws with whichever indicator is
        /// current.
        /// </summary>
        int _indicator;

        #region " Windows Form Designer generated code "

        public ScintillaFindForm(Form parent, ScintillaNET.Scintilla scintilla, int indicator)
                : base()
        {
            //This call is required by the Windows Form Designer.
            InitializeComponent();

            //Add any initialization after the InitializeComponent() call

            _scintilla = scintilla;
            _indicator = indicator;

            Owner = parent;

            // Clears the "Status" placeholder text that the designer gives the status label.
            statusLabel.Text = string.Empty;

            // Pre-fills the query with the editor's selection so a selected word can be searched
            // at once.
            if (scintilla != null)
                txtFind.Text = scintilla.SelectedText;

        }

        //Form overrides dispose to clean up the component list.
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        //Required by the Windows Form Designer
        private System.ComponentModel.IContainer components;

        //NOTE: The following procedure is required by the Windows Form Designer
        //It can be modified using the Windows Form Designer.  
        //Do not modify it using the code editor.
        private System.Windows.Forms.TextBox txtFind;
        private System.Windows.Forms.Button btnFind;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnReplace;
        private System.Windows.Forms.TextBox txtReplace;
        private System.Windows.Forms.Button btnFindAll;
        private System.Windows.Forms.Button btnReplaceAll;
        private System.Windows.Forms.StatusStrip statusStrip;
        private System.Windows.Forms.ToolStripStatusLabel statusLabel;

        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {

            txtFind = new System.Windows.Forms.TextBox();
            btnFind = new System.Windows.Forms.Button();
            label1 = new System.Windows.Forms.Label();
            btnClose = new System.Windows.Forms.Button();
            label2 = new System.Windows.Forms.Label();
            btnReplace = new System.Windows.Forms.Button();
            txtReplace = new System.Windows.Forms.TextBox();
            btnFindAll = new System.Windows.Forms.Button();
            btnReplaceAll = new System.Windows.Forms.Button();
            statusStrip = new System.Windows.Forms.StatusStrip();
            statusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            statusStrip.SuspendLayout();
            SuspendLayout();

            txtFind.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
            txtFind.Location = new Point(62, 6);
            txtFind.Name = "txtFind";
            txtFind.Size = new Size(256, 20);
            txtFind.TabIndex = 0;
            txtFind.TextChanged += new System.EventHandler(txtFind_TextChanged);
            txtFind.KeyUp += new KeyEventHandler(txtFind_KeyUp);

            btnFind.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnFind.Location = new Point(324, 4);
            btnFind.Name = "btnFind";
            btnFind.Size = new Size(81, 23);
            btnFind.TabIndex = 1;
            btnFind.Text = "Find Next";
            btnFind.UseVisualStyleBackColor = true;
            btnFind.Click += new System.EventHandler(btnFind_Click);

            label1.AutoSize = true;
            label1.Location = new Point(9, 9);
            label1.Name = "label1";
            label1.Size = new Size(27, 13);
            label1.TabIndex = 2;
            label1.Text = "Find";

            btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnClose.DialogResult = DialogResult.Cancel;
            btnClose.Location = new Point(324, 145);
            btnClose.Name = "btnClose";
            btnClose.Size = new Size(81, 23);
            btnClose.TabIndex = 6;
            btnClose.Text = "Close";
            btnClose.UseVisualStyleBackColor = true;
            btnClose.Click += new System.EventHandler(btnClose_Click);

            label2.AutoSize = true;
            label2.Location = new Point(9, 80);
            label2.Name = "label2";
            label2.Size = new Size(47, 13);
            label2.TabIndex = 6;
            label2.Text = "Replace";

            btnReplace.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnReplace.Location = new Point(324, 75);
            btnReplace.Name = "btnReplace";
            btnReplace.Size = new Size(81, 23);
            btnReplace.TabIndex = 4;
            btnReplace.Text = "Replace Next";
            btnReplace.UseVisualStyleBackColor = true;
            btnReplace.Click += new System.EventHandler(btnReplace_Click);

            txtReplace.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
            txtReplace.Location = new Point(62, 77);
            txtReplace.Name = "txtReplace";
            txtReplace.Size = new Size(256, 20);
            txtReplace.TabIndex = 3;

            btnFindAll.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnFindAll.Location = new Point(324, 33);
            btnFindAll.Name = "btnFindAll";
            btnFindAll.Size = new Size(81, 23);
            btnFindAll.TabIndex = 2;
            btnFindAll.Text = "Find All";
            btnFindAll.UseVisualStyleBackColor = true;
            btnFindAll.Click += new System.EventHandler(btnFindAll_Click);

            btnReplaceAll.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnReplaceAll.Location = new Point(324, 104);
            btnReplaceAll.Name = "btnReplaceAll";
            btnReplaceAll.Size = new Size(81, 23);
            btnReplaceAll.TabIndex = 5;
            btnReplaceAll.Text = "Replace All";
            btnReplaceAll.UseVisualStyleBackColor = true;
            btnReplaceAll.Click += new System.EventHandler(btnReplaceAll_Click);

            statusStrip.Items.AddRange(new ToolStripItem[] { statusLabel });
            statusStrip.Location = new Point(0, 171);
            statusStrip.Name = "statusStrip";
            statusStrip.Size = new Size(417, 22);
            statusStrip.TabIndex = 9;
            statusStrip.Text = "statusStrip1";

            statusLabel.Name = "statusLabel";
            statusLabel.Size = new Size(39, 17);
            statusLabel.Text = "Status";

            AutoScaleDimensions = new SizeF(6.0f, 13.0f);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btnClose;
            ClientSize = new Size(417, 193);
            Controls.Add(statusStrip);
            Controls.Add(btnReplaceAll);
            Controls.Add(btnFindAll);
            Controls.Add(label2);
            Controls.Add(btnReplace);
            Controls.Add(txtReplace);
            Controls.Add(btnClose);
            Controls.Add(label1);
            Controls.Add(btnFind);
            Controls.Add(txtFind);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ScintillaFindForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            Text = "Find And Replace";
            FormClosed += new FormClosedEventHandler(ScintillaFindForm_FormClosed);
            statusStrip.ResumeLayout(false);
            statusStrip.PerformLayout();
            ResumeLayout(false);
            PerformLayout();

        }

        #endregion

        /// <summary>
        /// Searches forward from the caret. SetSelection(TargetEnd, TargetStart) puts the caret
        /// after the match, so the next call starts past it and repeated clicks step through the
        /// matches.
        /// </summary>
        private void btnFind_Click(object sender, EventArgs e)
        {
            if (_scintilla == null)
                return;

            if (!string.IsNullOrEmpty(txtFind.Text))
            {
                _scintilla.TargetStart = _scintilla.CurrentPosition;
                _scintilla.TargetEnd = _scintilla.TextLength;
                _scintilla.SearchFlags = SearchFlags.None;

                // A first pass from the caret to the end failed; try the part before the caret.
                if (_scintilla.SearchInTarget(txtFind.Text) == -1)
                {
                    // If the first pass already began at 0, the whole document was searched, so
                    // there is nothing left to wrap to.
                    if (_scintilla.TargetStart > 0)
                    {
                        _scintilla.TargetStart = 0;
                        _scintilla.TargetEnd = _scintilla.CurrentPosition;

                        if (_scintilla.SearchInTarget(txtFind.Text) != -1)
                        {
                            _scintilla.SetSelection(_scintilla.TargetEnd, _scintilla.TargetStart);
                            _scintilla.ScrollRange(_scintilla.TargetStart, _scintilla.TargetEnd);

                            // Example: caret at 50 and the only match at 10; the first pass over
                            // 50 to the end fails and the second pass over 0 to 50 finds it.
                            statusLabel.Text = "Reached end of document, restarted search from the top";
                        }
                        else
                            statusLabel.Text = "No matches found";
                    }
                    else
                        statusLabel.Text = "No matches found";
                }
                else
                {
                    _scintilla.SetSelection(_scintilla.TargetEnd, _scintilla.TargetStart);
                    _scintilla.ScrollRange(_scintilla.TargetStart, _scintilla.TargetEnd);

                    statusLabel.Text = string.Empty;
                }
            }
            else
                statusLabel.Text = "Please enter text to find";
        }

        /// <summary>
        /// Counts and highlights every occurrence. The old highlights are cleared first.
        /// </summary>
        private void btnFindAll_Click(object sender, EventArgs e)
        {
            if (_scintilla == null)
                return;

            if (!string.IsNullOrEmpty(txtFind.Text))
            {
                // Besides removing old highlights, this sets IndicatorCurrent, which the
                // IndicatorFillRange calls below rely on.
                ClearIndicator();

                _scintilla.TargetStart = 0;
                _scintilla.TargetEnd = _scintilla.TextLength;
                _scintilla.SearchFlags = SearchFlags.None;

                int count = 0;
                while (_scintilla.SearchInTarget(txtFind.Text) != -1)
                {
                    // IndicatorFillRange takes a start and a length, not an end, so the length is
                    // TargetEnd minus TargetStart.
                    _scintilla.IndicatorFillRange(_scintilla.TargetStart, (_scintilla.TargetEnd - _scintilla.TargetStart));

                    count++;
                    // Restarts the next search just after this match and runs to the end, so the
                    // loop stops once no match remains.
                    _scintilla.TargetStart = _scintilla.TargetEnd;
                    _scintilla.TargetEnd = _scintilla.TextLength;
                }

                // Example: a count of 1 gives "Found 1 match" and a count of 3 gives "Found 3
                // matches".
                statusLabel.Text = String.Format("Found {0} match{1}", count, (count == 1 ? string.Empty : "es"));
            }
            else
                statusLabel.Text = "Please enter text to find";
        }

        /// <summary>
        /// Highlights belong to the previous query, so any edit to the query removes them.
        /// </summary>
        private void txtFind_TextChanged(object sender, EventArgs e)
        {
            ClearIndicator();
        }

        private void txtFind_KeyUp(object sender, KeyEventArgs e)
        {
            // Enter in the query box works like Find Next; the handler ignores its arguments, so
            // nulls are passed.
            if (e.KeyCode == Keys.Return)
                btnFind_Click(null, null);
        }

        /// <summary>
        /// Same forward search and single wrap as Find Next, but the match is replaced. The
        /// selection then covers the inserted text, with the caret at its end, so the next call
        /// continues after it.
        /// </summary>
        private void btnReplace_Click(object sender, EventArgs e)
        {
            if (_scintilla == null)
                return;

            if (!String.IsNullOrEmpty(txtFind.Text))
            {
                _scintilla.TargetStart = _scintilla.CurrentPosition;
                _scintilla.TargetEnd = _scintilla.TextLength;
                _scintilla.SearchFlags = SearchFlags.None;

                if (_scintilla.SearchInTarget(txtFind.Text) == -1)
                {
                    if (_scintilla.TargetStart > 0)
                    {
                        _scintilla.TargetStart = 0;
                        _scintilla.TargetEnd = _scintilla.CurrentPosition;

                        if (_scintilla.SearchInTarget(txtFind.Text) != -1)
                        {
                            _scintilla.ReplaceTarget(txtReplace.Text);
                            // TargetStart is the start of the replaced text, so start plus the
                            // replacement's length is where it ends.
                            _scintilla.SetSelection(_scintilla.TargetStart + txtReplace.Text.Length, _scintilla.TargetStart);
                            _scintilla.ScrollRange(_scintilla.TargetStart, _scintilla.TargetStart + txtReplace.Text.Length);

                            statusLabel.Text = "Reached end of document, restarted search from the top";
                        }
                        else
                            statusLabel.Text = "No matches found";
                    }
                    else
                        statusLabel.Text = "No matches found";
                }
                else
                {
                    _scintilla.ReplaceTarget(txtReplace.Text);
                    _scintilla.SetSelection(_scintilla.TargetStart + txtReplace.Text.Length, _scintilla.TargetStart);
                    _scintilla.ScrollRange(_scintilla.TargetStart, _scintilla.TargetStart + txtReplace.Text.Length);

                    statusLabel.Text = String.Format("Replaced 1 occurrence of '{0}'", txtFind.Text);
                }
            }
            else
                statusLabel.Text = "Please enter text to find";
        }

        /// <summary>
        /// Replaces every occurrence from the top.
        /// </summary>
        private void btnReplaceAll_Click(object sender, EventArgs e)
        {
            if (_scintilla == null)
                return;

            if (!String.IsNullOrEmpty(txtFind.Text))
            {
                ClearIndicator();

                _scintilla.TargetStart = 0;
                _scintilla.TargetEnd = _scintilla.TextLength;
                _scintilla.SearchFlags = SearchFlags.None;

                int count = 0;
                while (_scintilla.SearchInTarget(txtFind.Text) != -1)
                {
                    _scintilla.ReplaceTarget(txtReplace.Text);

                    count++;
                    // After ReplaceTarget the target covers the inserted text, so starting from
                    // its end skips it. Example: replacing "a" with "aa" in "a" gives "aa" and a
                    // count of 1, not an endless loop.
                    _scintilla.TargetStart = _scintilla.TargetEnd;
                    _scintilla.TargetEnd = _scintilla.TextLength;
                }

                statusLabel.Text = String.Format("Replaced {0} match{1}", count, (count == 1 ? string.Empty : "es"));
            }
            else
                statusLabel.Text = "Please enter text to find";
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Removes the Find All highlights from the editor when the dialog goes away.
        /// </summary>
        private void ScintillaFindForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            ClearIndicator();
        }

        private void ClearIndicator()
        {
            if (_scintilla == null)
                return;

            _scintilla.IndicatorCurrent = _indicator;
            // Clears the whole document, from position 0 over TextLength characters.
            _scintilla.IndicatorClearRange(0, _scintilla.TextLength);
        }

    }
}
