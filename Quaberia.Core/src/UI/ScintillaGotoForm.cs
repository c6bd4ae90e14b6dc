/*
 * Provides a "Go To" dialog that moves a Scintilla editor's caret to a 1-based line number or
 * character offset. On load it reads the line count and text length, which set the spin box's
 * upper limit for the chosen mode. Go, or Enter in the spin box, converts the number to a 0-based
 * position, unfolds that line, moves there and closes.
 */
using ScintillaNET;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Quaberia.Core.UI
{
    public class ScintillaGotoForm : Form
    {
        private ScintillaNET.Scintilla _scintilla;

        /// <summary>
        /// Limits captured at load time and used as the spin box Maximum for each mode.
        /// </summary>
        int _lines;
        int _characters;

        #region " Windows Form Designer generated code "

        public ScintillaGotoForm(Form parent, ScintillaNET.Scintilla scintilla)
                : base()
        {
            //This call is required by the Windows Form Designer.
            InitializeComponent();

            //Add any initialization after the InitializeComponent() call

            Owner = parent;
            _scintilla = scintilla;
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

        private System.Windows.Forms.RadioButton rbLine;
        private System.Windows.Forms.RadioButton rbOffset;
        private System.Windows.Forms.NumericUpDown numericUpDown;
        private System.Windows.Forms.Button btnGo;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;


        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            rbLine = new System.Windows.Forms.RadioButton();
            rbOffset = new System.Windows.Forms.RadioButton();
            numericUpDown = new System.Windows.Forms.NumericUpDown();
            btnGo = new System.Windows.Forms.Button();
            flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)numericUpDown).BeginInit();
            flowLayoutPanel1.SuspendLayout();
            SuspendLayout();

            rbLine.AutoSize = true;
            rbLine.Location = new Point(3, 3);
            rbLine.Name = "rbLine";
            rbLine.Size = new Size(116, 17);
            rbLine.TabIndex = 0;
            rbLine.TabStop = true;
            rbLine.Text = "&Line Number (1 - X)";
            rbLine.UseVisualStyleBackColor = true;
            rbLine.CheckedChanged += new System.EventHandler(rbLine_CheckedChanged);

            rbOffset.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            rbOffset.AutoSize = true;
            rbOffset.Location = new Point(125, 3);
            rbOffset.Name = "rbOffset";
            rbOffset.Size = new Size(84, 17);
            rbOffset.TabIndex = 1;
            rbOffset.TabStop = true;
            rbOffset.Text = "&Offset (1 - X)";
            rbOffset.UseVisualStyleBackColor = true;

            numericUpDown.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
            numericUpDown.Location = new Point(12, 47);
            numericUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            numericUpDown.Name = "numericUpDown";
            numericUpDown.Size = new Size(320, 20);
            numericUpDown.TabIndex = 2;
            numericUpDown.Value = new decimal(new int[] { 1, 0, 0, 0 });
            numericUpDown.KeyDown += new KeyEventHandler(numericUpDown_KeyDown);

            btnGo.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnGo.Location = new Point(258, 76);
            btnGo.Name = "btnGo";
            btnGo.Size = new Size(75, 23);
            btnGo.TabIndex = 3;
            btnGo.Text = "Go";
            btnGo.UseVisualStyleBackColor = true;
            btnGo.Click += new System.EventHandler(btnGo_Click);

            flowLayoutPanel1.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
            flowLayoutPanel1.Controls.Add(rbLine);
            flowLayoutPanel1.Controls.Add(rbOffset);
            flowLayoutPanel1.Location = new Point(12, 12);
            flowLayoutPanel1.Name = "flowLayoutPanel1";
            flowLayoutPanel1.Size = new Size(320, 29);
            flowLayoutPanel1.TabIndex = 4;

            AutoScaleDimensions = new SizeF(6.0f, 13.0f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(344, 111);
            Controls.Add(flowLayoutPanel1);
            Controls.Add(btnGo);
            Controls.Add(numericUpDown);
            MaximizeBox = false;
            MinimizeBox = false;
            MinimumSize = new Size(300, 150);
            Name = "ScintillaGotoForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            Text = "Go To";
            Load += new System.EventHandler(ScintillaGotoForm_Load);
            ((System.ComponentModel.ISupportInitialize)numericUpDown).EndInit();
            flowLayoutPanel1.ResumeLayout(false);
            flowLayoutPanel1.PerformLayout();
            ResumeLayout(false);

        }

        #endregion

        private void ScintillaGotoForm_Load(object sender, System.EventArgs e)
        {
            // With no editor there is nothing to navigate, so the dialog closes right away.
            if (_scintilla == null)
            {
                Close();
                return;
            }

            _lines = _scintilla.Lines.Count;
            _characters = _scintilla.Text.Length;

            rbLine.Text = String.Format("&Line Number (1 - {0})", _lines);
            rbOffset.Text = String.Format("&Offset (1 - {0})", _characters);

            // Checking rbLine fires rbLine_CheckedChanged, which sets Maximum from _lines. _lines
            // must therefore be set first, and the Maximum must be in place before the current
            // line is assigned as the value.
            rbLine.Checked = true;
            numericUpDown.Value = _scintilla.CurrentLine + 1;
        }

        /// <summary>
        /// CheckedChanged also fires when rbLine becomes unchecked because rbOffset was chosen, so
        /// this one handler sets the limit for both modes.
        /// </summary>
        private void rbLine_CheckedChanged(object sender, System.EventArgs e)
        {
            if (rbLine.Checked)
                numericUpDown.Maximum = _lines;
            else
                numericUpDown.Maximum = _characters;
        }

        private void btnGo_Click(object sender, EventArgs e)
        {
            int gotoPos = (int)numericUpDown.Value - 1;

            if (_scintilla != null)
            {
                int pos;
                if (rbLine.Checked)
                    pos = _scintilla.Lines[gotoPos].Position;
                else
                    pos = gotoPos;

                int lineNumber = _scintilla.LineFromPosition(pos);
                // Expands the fold that holds the target, so the caret does not land on a hidden
                // line.
                _scintilla.Lines[lineNumber].FoldLine(FoldAction.Expand);
                _scintilla.GotoPosition(pos);
            }
            Close();
        }

        private void numericUpDown_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Return)
                btnGo_Click(null, null);
        }

    }
}
