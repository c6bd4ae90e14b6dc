/*
 * A modal WinForms dialog that edits a QuaberiaObject in a Scintilla control, either as in-memory
 * text or as the contents of the file the object names. SetTextAsync must run before the form
 * loads. For file values it resolves the path, creates the file if missing and loads it,
 * optionally decrypted. For other values it copies the text in and picks "cs" or "txt". Save
 * writes files back, optionally through an encrypting stream, while non-file text reaches the
 * object only through GetText. The language combo box and the editor's LanguageChanged event keep
 * each other in step, and "cs" attaches Razor intellisense.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Quaberia.Core.Objects;
using Quaberia.Core.Intellisense;
using Quaberia.Core.Interfaces;
using System.Threading.Tasks;
using Quaberia.Common.Encryption;
using System.Drawing;
using System.Linq;


namespace Quaberia.Core.UI
{
    public class TextEditor : Form, ITextEditor
    {
        public object[] AdditionalParams
        {
            get
            {
                return _additionalParams;
            }
            set
            {
                _additionalParams = value;
                // Only the first element is checked; a database connection there switches
                // highlighting to SQL.
                if (value != null && value.Length > 0 && value[0] is IDatabaseConnection)
                {
                    scintilla.Language = "sql";
                }
            }
        }
        /// <summary>
        /// Null until SetTextAsync runs; TextEditor_Load treats null as nothing to edit.
        /// </summary>
        private QuaberiaObject _text;
        private object[] _additionalParams;
        /// <summary>
        /// Handed to RazorIntellisenseProvider whenever the language becomes "cs", so it should be
        /// set before that happens.
        /// </summary>
        public Task Task { get; set; }
        /// <summary>
        /// Stays empty for non-file values and after a failed load.
        /// </summary>
        private string _filePath = string.Empty;

        private System.ComponentModel.IContainer components = null;
        private Button btnOk;
        private ComboBox cmbLanguage;
        private Label label1;
        private Button btnFormatXml;
        private QuaberiaScintilla scintilla;
        private Panel scintillaPanel;
        private Button btnCancel;

        public TextEditor()
        {
            InitializeComponent();
            // Enabled again only when the combo box selects "xml".
            btnFormatXml.Enabled = false;
            scintilla.BringToFront();
        }

        /// <summary>
        /// Must be called before the form loads; otherwise Load warns and closes the dialog. A load
        /// failure is reported and the path is cleared, so Save does not write to it.
        /// </summary>
        public async System.Threading.Tasks.Task SetTextAsync(QuaberiaObject input)
        {
            _text = input;

            if (_text.Type == QuaberiaObjectType.FileValue)
            {
                // The cast runs with ReadContentsOfFile cleared, and the value is used here as the
                // path; the flag is then restored so the caller's object keeps its setting.
                if (_text.ReadContentsOfFile)
                {
                    _text.ReadContentsOfFile = false;
                    _filePath = (string)_text;
                    _text.ReadContentsOfFile = true;
                }
                else
                {
                    _filePath = (string)_text;
                }
                // A missing file is created empty and its stream closed at once, so the load opens
                // an existing file.
                if (!File.Exists(_filePath))
                {
                    FileStream stream = File.Create(_filePath);
                    if (stream != null)
                        stream.Close();
                }
                try
                {
                    await scintilla.LoadDocumentAsync(_filePath, _text.UseEncryption);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(this, "There was an error loading the file. " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    _filePath = string.Empty;
                }
            }
            else
            {
                scintilla.Text = _text.Value.ToString();
                // Clearing undo history stops Undo from reverting to the blank editor that existed
                // before the text was assigned.
                scintilla.EmptyUndoBuffer();
                _filePath = string.Empty;

                if (_text.UseRazorEngine)
                {
                    scintilla.Language = "cs";
                }
                else
                {
                    scintilla.Language = "txt";
                }
            }
        }

        public QuaberiaObject GetText()
        {
            // File contents are persisted by Save, so the object itself is returned untouched;
            // other values get the current editor text copied into Value.
            if (_text.Type == QuaberiaObjectType.FileValue)
            {
                return _text;
            }

            _text.Value = scintilla.Text;
            return _text;
        }

        private void TextEditor_Load(object sender, EventArgs e)
        {
            if (_text != null)
            {
                // Marks the loaded text as unmodified, so scintilla.Modified in the cancel path
                // reflects only user edits.
                scintilla.SetSavePoint();
                scintilla.Select();
            }
            else
            {
                MessageBox.Show(this, "No object to edit has been set.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.Close();
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            if (Save())
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            else
            {
                // btnOk carries DialogResult.OK from the designer, so resetting to None keeps the
                // dialog open after a failed save.
                this.DialogResult = DialogResult.None;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // File values are offered a save, and a failed save keeps the dialog open. Other
            // values only warn that changes will be lost, and No keeps the dialog open.
            if (scintilla.Modified)
            {
                if (_text.Type == QuaberiaObjectType.FileValue)
                {
                    DialogResult result = MessageBox.Show(this, "The text has been changed, do you want to save before closing?", "Text Editor", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                    if (result == DialogResult.Yes)
                    {
                        if (!Save())
                        {
                            return;
                        }
                    }
                }
                else
                {
                    DialogResult result = MessageBox.Show(this, "Your changes will be lost, are you sure you want to continue?", "Text Editor", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                    if (result == DialogResult.No)
                    {
                        return;
                    }
                }
            }

            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Returns true without writing for non-file values. Errors, including FileMode.Truncate on
        /// a file that no longer exists, are shown and reported as false.
        /// </summary>
        private bool Save()
        {
            if (_text.Type == QuaberiaObjectType.FileValue)
            {
                try
                {
                    if (_text.UseEncryption)
                    {
                        using (FileStream outStream = new FileStream(_filePath, FileMode.Truncate, FileAccess.Write))
                        {
                            // Disposal runs innermost first, so the writer flushes into the
                            // encryption stream before the file stream closes.
                            using (var encryptionStream = EncryptionHelper.Encrypt(outStream, false))
                            {
                                using (StreamWriter swriter = new StreamWriter(encryptionStream))
                                {
                                    swriter.Write(scintilla.Text);
                                }
                            }
                        }
                    }
                    else
                    {
                        File.WriteAllText(_filePath, scintilla.Text);
                    }

                    // Resets Modified so a later Cancel does not prompt for already saved text.
                    scintilla.SetSavePoint();
                    return true;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(this, ex.Message, "Error Saving File", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }

            return true;
        }

        private void cmbLanguage_SelectedIndexChanged(object sender, EventArgs e)
        {
            scintilla.Language = cmbLanguage.Text;

            btnFormatXml.Enabled = cmbLanguage.Text == "xml";
        }

        private void scintilla_LanguageChanged()
        {
            // FindStringExact yields -1 for a name not in the list, which clears the selection.
            // Assigning only when the index differs stops SelectedIndexChanged from setting the
            // same language again in a loop.
            int index = cmbLanguage.FindStringExact(scintilla.Language);
            if (cmbLanguage.SelectedIndex != index)
            {
                cmbLanguage.SelectedIndex = cmbLanguage.FindStringExact(scintilla.Language);
            }
            if (scintilla.Language == "cs")
            {
                scintilla.IntellisenseProvider = new RazorIntellisenseProvider(Task);
            }
            else
            {
                scintilla.IntellisenseProvider = null;
            }
        }

        private void formatXML_Click(object sender, EventArgs e)
        {
            if (scintilla.Text.Length > 0)
                scintilla.Text = FormatXml(scintilla.Text);
        }

        /// <summary>
        /// Parses the input and rewrites it with four-space indentation, so
        /// "&lt;a&gt;&lt;b/&gt;&lt;/a&gt;" becomes three lines with b indented. Any parse or write
        /// error is shown and the input is returned unchanged.
        /// </summary>
        private string FormatXml(string input)
        {
            string output;
            MemoryStream stream = new MemoryStream();
            XmlTextWriter writer = new XmlTextWriter(stream, RunTime.DefaultEncoding);
            XmlDocument document = new XmlDocument();

            try
            {
                document.LoadXml(input);


                writer.Formatting = Formatting.Indented;
                writer.IndentChar = ' ';
                writer.Indentation = 4;

                document.WriteContentTo(writer);
                writer.Flush();
                stream.Flush();

                // The stream is at its end after writing; without rewinding, ReadToEnd would
                // return an empty string.
                stream.Position = 0;

                StreamReader sreader = new StreamReader(stream);
                output = sreader.ReadToEnd();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                output = input;
            }

            return output;
        }

        private void scintillaPanel_Paint(object sender, PaintEventArgs e)
        {
            ControlPaint.DrawBorder(e.Graphics, scintillaPanel.ClientRectangle, Color.LightGray, ButtonBorderStyle.Solid);
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // 256 is WM_KEYDOWN. Ctrl+S saves without closing, and Save shows its own error on
            // failure.
            if (msg.Msg == 256 && keyData == (Keys.S | Keys.Control))
            {
                this.Save();
                return true;
            }

            // The editor gets the key next, so its own bindings take priority over Escape.
            if (scintilla.ProcessCmdKey(ref msg, keyData, this))
            {
                return true;
            }

            // Escape with no modifier follows the same prompts as the Cancel button, since
            // btnCancel is not set as the form's CancelButton.
            if (ModifierKeys == 0 && keyData == Keys.Escape)
            {
                btnCancel_Click(null, null);
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Always returns true and shows nothing.
        /// </summary>
        public bool ShowWarningMessage(string msg)
        {
            return true;
        }

        public void SetShowWarningMessage(string msg)
        {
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
        /// Designer layout. btnOk is the AcceptButton, so Enter also routes through btnOk_Click,
        /// and the combo box offers exactly the five language names the handlers compare against.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TextEditor));
            this.btnOk = new Button();
            this.cmbLanguage = new ComboBox();
            this.label1 = new Label();
            this.btnFormatXml = new Button();
            this.scintilla = new QuaberiaScintilla();
            this.scintillaPanel = new Panel();
            this.btnCancel = new Button();
            this.scintillaPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnOk.DialogResult = DialogResult.OK;
            this.btnOk.Location = new Point(613, 510);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(75, 23);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "&OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            // 
            // cmbLanguage
            // 
            this.cmbLanguage.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.cmbLanguage.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbLanguage.FormattingEnabled = true;
            this.cmbLanguage.Items.AddRange(new object[] {
            "cs",
            "html",
            "sql",
            "txt",
            "xml"});
            this.cmbLanguage.Location = new Point(76, 511);
            this.cmbLanguage.Name = "cmbLanguage";
            this.cmbLanguage.Size = new Size(121, 21);
            this.cmbLanguage.TabIndex = 3;
            this.cmbLanguage.SelectedIndexChanged += new EventHandler(this.cmbLanguage_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 514);
            this.label1.Name = "label1";
            this.label1.Size = new Size(58, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "Language:";
            // 
            // btnFormatXml
            // 
            this.btnFormatXml.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.btnFormatXml.Location = new Point(203, 510);
            this.btnFormatXml.Name = "btnFormatXml";
            this.btnFormatXml.Size = new Size(75, 23);
            this.btnFormatXml.TabIndex = 6;
            this.btnFormatXml.Text = "Format XML";
            this.btnFormatXml.UseVisualStyleBackColor = true;
            this.btnFormatXml.Click += new EventHandler(this.formatXML_Click);
            // 
            // scintilla
            // 
            this.scintilla.AllowDrop = true;
            this.scintilla.AutoCIgnoreCase = true;
            this.scintilla.AutoCMaxHeight = 10;
            this.scintilla.AutomaticFold = ((ScintillaNET.AutomaticFold)((ScintillaNET.AutomaticFold.Show | ScintillaNET.AutomaticFold.Click | ScintillaNET.AutomaticFold.Change)));
            this.scintilla.BorderStyle = BorderStyle.None;
            this.scintilla.Dock = DockStyle.Fill;
            this.scintilla.IndentationGuides = ScintillaNET.IndentView.LookBoth;
            this.scintilla.IntellisenseProvider = null;
            this.scintilla.Language = null;
            this.scintilla.Location = new Point(0, 1);
            this.scintilla.Name = "scintilla";
            this.scintilla.ScrollWidth = 500;
            this.scintilla.Size = new Size(781, 502);
            this.scintilla.TabIndex = 7;
            this.scintilla.LanguageChanged += new QuaberiaScintilla.LanguangeChanged(this.scintilla_LanguageChanged);
            // 
            // scintillaPanel
            // 
            this.scintillaPanel.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) 
            | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.scintillaPanel.Controls.Add(this.scintilla);
            this.scintillaPanel.Location = new Point(0, 0);
            this.scintillaPanel.Name = "scintillaPanel";
            this.scintillaPanel.Padding = new Padding(0, 1, 0, 1);
            this.scintillaPanel.Size = new Size(781, 504);
            this.scintillaPanel.TabIndex = 8;
            this.scintillaPanel.Paint += new PaintEventHandler(this.scintillaPanel_Paint);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnCancel.Location = new Point(694, 510);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 9;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // TextEditor
            // 
            this.AcceptButton = this.btnOk;
            this.AllowDrop = true;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(781, 545);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.scintillaPanel);
            this.Controls.Add(this.btnFormatXml);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cmbLanguage);
            this.Controls.Add(this.btnOk);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new Size(443, 372);
            this.Name = "TextEditor";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Text Editor - Quaberia";
            this.Load += new EventHandler(this.TextEditor_Load);
            this.scintillaPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// The explicit interface member forwards to Form.ShowDialog, so callers through
        /// ITextEditor get a modal dialog.
        /// </summary>
        DialogResult ITextEditor.ShowDialog(IWin32Window owner)
        {
            return this.ShowDialog(owner);
        }
    }
}
