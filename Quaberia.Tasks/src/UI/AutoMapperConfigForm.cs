/*
 * Shows a dialog for editing an auto mapper configuration. The user picks an input format and
 * type, then an output format and type, and fills in values for the parameters that the chosen
 * XSLT stylesheet declares. All edits go to a clone of the mapping. The four combos form a cascade
 * in which each SelectedIndexChanged handler writes its choice into the clone, blanks the fields
 * after it and fills the next combo from AutoMapperXsltHelper. Once the output type is chosen, the
 * stylesheets are resolved and UpdateParameters syncs the grid, which is bound to the clone's
 * Parameters list, with the stylesheet's top-level xsl:param elements. OK resolves the stylesheets
 * again before closing, and the caller reads the result through GetMapping.
 */
using System;
using Quaberia;
using System.IO;
using System.Xml;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.XPath;
using System.Xml.Linq;
using ScintillaNET;
using Quaberia.Core;
using Quaberia.Core.UI;
using Quaberia.Core.Objects;
using Quaberia.Core.Forms;
using Quaberia.Filesystem;
using Quaberia.Tasks;
using Quaberia.Documents.XML;
using System.Collections.Generic;
using System.ComponentModel;
using Quaberia.Tasks.Objects;
using Quaberia.Core.Helpers;
using Quaberia.Tasks.Helpers;
using Quaberia.Tasks.UI;

namespace Quaberia.Tasks.UI
{
    public class AutoMapperConfigForm : Form
    {
        /// <summary>
        /// The mapping as passed in. GetMapping and the FormClosing handler compare it with
        /// WorkingMapping through Equals to tell whether anything changed.
        /// </summary>
        AutoMapperConfig OriginalMapping;
        /// <summary>
        /// The clone that every handler edits. The grid's rows are its Parameters list, so grid
        /// edits land here as well.
        /// </summary>
        AutoMapperConfig WorkingMapping;
        /// <summary>
        /// Binding wrapper over WorkingMapping.Parameters. UpdateParameters and AddParameters add
        /// and remove rows through it, and each change raises ListChanged so the grid updates at
        /// once.
        /// </summary>
        BindingList<VariableWithDescription> ParameterBinding;
        string XsltDir;
        /// <summary>
        /// Small "..." button laid over the selected cell of the Value column, where it opens the
        /// object editor for that cell's value. It is created in the constructor, not in
        /// InitializeComponent.
        /// </summary>
        Button btnQuaberiaObjectEditor;
        /// <summary>
        /// The task being configured. btnCustomise_Click copies its Id, Parent, InputFile and
        /// OutputFile into the task handed to the XSLT builder.
        /// </summary>
        AutoMapperTask Task;

        private IContainer components = null;
        private ComboBox comboInputFormat;
        private Label label1;
        private Label label2;
        private Panel panel1;
        private Label label6;
        private Label label5;
        private PictureBox pictureBox1;
        private Button btnCancel;
        private Button btnOk;
        private ComboBox comboInputType;
        private Label label3;
        private ComboBox comboOutputFormat;
        private Label label7;
        private ComboBox comboOutputType;
        private PictureBox pictureBox2;
        private GroupBox groupBox2;
        private GroupBox groupBox3;
        private Button btnCustomise;
        private DataGridView dgvParams;
        private GroupBox groupBox4;
        private Label label9;

        /// <summary>
        /// task may be null, in which case the Task field is left unset.
        /// </summary>
        public AutoMapperConfigForm(AutoMapperConfig mapping, AutoMapperTask task)
            : base()
        {
            // Runs first so the combos and grid exist before the code below fills them. It also
            // wires the SelectedIndexChanged handlers, so the selections made below already drive
            // the cascade.
            this.InitializeComponent();

            // Errors in the setup below are shown in a message box instead of being thrown, so the
            // constructor still returns a form.
            try
            {
                OriginalMapping = mapping;
                // Edits go to a clone, so the mapping passed in stays untouched until the caller
                // takes the result from GetMapping. Cancel therefore discards every change.
                WorkingMapping = (AutoMapperConfig)mapping.Clone();
                // A DirectoryNotFoundException raised anywhere in this block is reported with the
                // missing-XSLT message in the first catch below.
                XsltDir = AutoMapperXsltHelper.GetXsltDir();

                if (task != null)
                {
                    Task = task;
                }

                // The button is added to the grid's own Controls, so its Location uses the same
                // coordinates as GetCellDisplayRectangle.
                btnQuaberiaObjectEditor = new Button { Text = "...", Font = new Font("Arial", 6), Visible = false };
                btnQuaberiaObjectEditor.Click += new EventHandler(btnQuaberiaObjectEditor_Click);
                dgvParams.Controls.Add(btnQuaberiaObjectEditor);

                // Only the input format combo is filled here. The other three are filled by the
                // cascade handlers as each selection is made.
                comboInputFormat.Items.AddRange(AutoMapperXsltHelper.ListSupportedInputFormats(WorkingMapping));

                // BindingList wraps WorkingMapping.Parameters instead of copying it, so rows added
                // or removed here change the working mapping directly.
                ParameterBinding = new BindingList<VariableWithDescription>(WorkingMapping.Parameters);
                // These flags control the BindingList's own add, edit and remove support. The grid
                // itself has AllowUserToAddRows and AllowUserToDeleteRows set to false in
                // InitializeComponent, so rows change only through UpdateParameters.
                ParameterBinding.AllowEdit = true;
                ParameterBinding.AllowNew = true;
                ParameterBinding.AllowRemove = true;

                // With the grid's default AutoGenerateColumns, binding is what creates the
                // columns, so the named lookups below only work after this line.
                dgvParams.DataSource = ParameterBinding;
                // These column names come from the VariableWithDescription properties. Key and
                // Description are read-only because they are taken from the stylesheet, not typed
                // in.
                dgvParams.Columns["Key"].ReadOnly = true;
                dgvParams.Columns["Key"].DisplayIndex = 0;
                // In Fill mode, the weights 2, 4, 2 and 1 share the width out of a total of 9.
                // With a grid about 584 pixels wide, Description gets about 4/9, roughly 260
                // pixels, and Encrypt about 1/9, roughly 65.
                dgvParams.Columns["Key"].FillWeight = 2;
                dgvParams.Columns["Description"].ReadOnly = true;
                dgvParams.Columns["Description"].DisplayIndex = 1;
                dgvParams.Columns["Description"].FillWeight = 4;
                dgvParams.Columns["Value"].ReadOnly = false;
                dgvParams.Columns["Value"].DisplayIndex = 2;
                dgvParams.Columns["Value"].FillWeight = 2;
                dgvParams.Columns["Encrypt"].DisplayIndex = 3;
                dgvParams.Columns["Encrypt"].FillWeight = 1;

                // When editing is disabled, the fixed value is the only item in the combo, so the
                // selection below can still find it.
                if (!WorkingMapping.InputEditingEnabled)
                {
                    comboInputFormat.Items.Add(mapping.InputFormat);
                    comboInputType.Items.Add(mapping.InputType);
                }

                if (!WorkingMapping.OutputEditingEnabled)
                {
                    comboOutputFormat.Items.Add(mapping.OutputFormat);
                    comboOutputType.Items.Add(mapping.OutputType);
                }

                // Setting SelectedItem fires the SelectedIndexChanged handlers. With editing
                // enabled, each handler clears and refills the next combo, so these four lines
                // must run in this order. They read from mapping rather than WorkingMapping
                // because the handlers blank the downstream fields of WorkingMapping as they go.
                comboInputFormat.SelectedItem = mapping.InputFormat;
                comboInputType.SelectedItem = mapping.InputType;
                comboOutputFormat.SelectedItem = mapping.OutputFormat;
                comboOutputType.SelectedItem = mapping.OutputType;

                // Sets which combos and the Customise button are enabled, based on the state the
                // cascade left in WorkingMapping.
                EnableControls();
            }
            catch (DirectoryNotFoundException)
            {
                // This catch comes before the general one, so a missing stylesheet folder gets a
                // specific message instead of the raw exception text.
                MessageBox.Show("The Auto Mapper's XSLT files are missing. Reinstalling Quaberia should fix this problem.", "Auto Mapper", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Auto Mapper", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        } // END AutoMapperConfigForm method

        /// <summary>
        /// When nothing has changed, the original instance is returned. A caller can compare
        /// references to tell whether the mapping was edited.
        /// </summary>
        public AutoMapperConfig GetMapping()
        {
            // Equals is the mapping type's own comparison. When the content is equal, the original
            // reference is handed back; otherwise the edited clone is returned.
            if (WorkingMapping.Equals(OriginalMapping))
            {
                return OriginalMapping;
            }
            else
            {
                return WorkingMapping;
            }
        } // END GetMapping method

        /// <summary>
        /// Output formats and types depend on the input choice. Changing the input format resets
        /// the input type and, if editable, both output fields.
        /// </summary>
        private void comboInputFormat_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // When input editing is off, only EnableControls runs, so the fixed input values
                // stay as the constructor set them.
                if (WorkingMapping.InputEditingEnabled)
                {
                    WorkingMapping.InputFormat = this.comboInputFormat.SelectedItem.ToString();
                    // The type is blanked before the helper is called with WorkingMapping, so the
                    // helper sees the new format with no type selected.
                    WorkingMapping.InputType = string.Empty;
                    this.comboInputType.Items.Clear();

                    // Output choices depend on the input, so they are blanked here as well.
                    // Otherwise an output pair chosen for the old input could stay in the mapping.
                    if (WorkingMapping.OutputEditingEnabled)
                    {
                        WorkingMapping.OutputFormat = string.Empty;
                        WorkingMapping.OutputType = string.Empty;
                        this.comboOutputFormat.Items.Clear();
                        this.comboOutputType.Items.Clear();
                    }

                    // Only the input type combo is refilled here. The output format combo stays
                    // empty until an input type is chosen.
                    comboInputType.Items.AddRange(AutoMapperXsltHelper.ListSupportedInputTypes(WorkingMapping));
                }

                // When input editing is on, InputType is now empty, so EnableControls disables
                // both output combos.
                EnableControls();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "Auto Mapper", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        } // END comboInputFormat_SelectedIndexChanged method

        /// <summary>
        /// Second step of the cascade. It stores the input type and, when output editing is on,
        /// blanks both output fields and lists the output formats for the chosen input.
        /// </summary>
        private void comboInputType_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // The type is written before ListSupportedOutputFormats is called, so the helper
                // lists formats for this exact input format and type.
                WorkingMapping.InputType = this.comboInputType.SelectedItem.ToString();

                if (WorkingMapping.OutputEditingEnabled)
                {
                    WorkingMapping.OutputFormat = string.Empty;
                    WorkingMapping.OutputType = string.Empty;
                    this.comboOutputFormat.Items.Clear();
                    this.comboOutputType.Items.Clear();
                    this.comboOutputFormat.Items.AddRange(AutoMapperXsltHelper.ListSupportedOutputFormats(WorkingMapping));
                }

                EnableControls();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "Auto Mapper", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        } // END comboInputType_SelectedIndexChanged method

        /// <summary>
        /// Third step of the cascade. It stores the output format, blanks the output type and lists
        /// the types for that format. With output editing off, it only updates which controls are
        /// enabled.
        /// </summary>
        private void comboOutputFormat_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (WorkingMapping.OutputEditingEnabled)
                {
                    WorkingMapping.OutputFormat = this.comboOutputFormat.SelectedItem.ToString();
                    // Blanking the type means a type chosen under the previous output format
                    // cannot remain in the mapping.
                    WorkingMapping.OutputType = string.Empty;
                    this.comboOutputType.Items.Clear();
                    this.comboOutputType.Items.AddRange(AutoMapperXsltHelper.ListSupportedOutputTypes(WorkingMapping));
                }

                EnableControls();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "Auto Mapper", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        } // END comboOutputFormat_SelectedIndexChanged method

        /// <summary>
        /// Last step of the cascade. It resolves the stylesheets for the whole selection and then
        /// refreshes the parameter grid.
        /// </summary>
        private void comboOutputType_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // With output editing off, the fixed output type already in WorkingMapping is
                // kept, but the stylesheets and parameters below are still resolved.
                if (WorkingMapping.OutputEditingEnabled)
                {
                    this.WorkingMapping.OutputType = this.comboOutputType.SelectedItem.ToString();
                }

                // GetXslts can take a while. The finally block restores the arrow cursor even if
                // it throws.
                Cursor.Current = Cursors.WaitCursor;
                // Receives the helper's error text, which is shown unchanged when GetXslts returns
                // false.
                string errors;

                // Parameters are only refreshed once the stylesheets for the full format/type
                // selection have been resolved.
                if (AutoMapperXsltHelper.GetXslts(WorkingMapping, out errors))
                {
                    // EnableControls runs only on success. On failure, the controls keep the
                    // enabled state set by the earlier handlers.
                    EnableControls();
                    // UpdateParameters reads the stylesheet at WorkingMapping.XsltPath, so it runs
                    // only after GetXslts has succeeded for the current selection.
                    UpdateParameters();
                }
                else
                {
                    MessageBox.Show(this, errors, "Auto Mapper", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "Auto Mapper", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Cursor.Current = Cursors.Arrow;
            }
        } // END comboOutputType_SelectedIndexChanged method

        /// <summary>
        /// Brings the grid in line with the stylesheet's parameters. New ones are added, matching
        /// rows keep their entered values, and rows the stylesheet no longer declares are removed.
        /// </summary>
        private void UpdateParameters()
        {
            try
            {
                // Rows may move or disappear, so the editor button is hidden rather than left over
                // a stale cell.
                btnQuaberiaObjectEditor.Visible = false;

                //  Add new or modified parameters
                List<VariableWithDescription> xsltParameters = new List<VariableWithDescription>();

                // A null XmlResolver stops external DTDs and entities from being resolved while
                // the stylesheet is read.
                using (XmlReader reader = new XmlTextReader(WorkingMapping.XsltPath) { XmlResolver = null })
                {
                    // The reader is disposed when the using block ends, after AddParameters has
                    // loaded the whole document from it.
                    xsltParameters.AddRange(AddParameters(reader));
                }

                //  Remove unused parameters
                List<VariableWithDescription> unusedVariables = new List<VariableWithDescription>();
                // Rows are matched by key and description, not by reference, because AddParameters
                // builds fresh objects even for params that are already bound.
                VariableKeyAndDescriptionComparer comparer = new VariableKeyAndDescriptionComparer();

                // Removal waits for a second pass because removing from ParameterBinding while
                // enumerating it would throw an InvalidOperationException.
                foreach (VariableWithDescription uv in ParameterBinding)
                {
                    // Example: the grid has rows a and b, and the stylesheet declares a and c.
                    // AddParameters has already added c, giving rows a, b and c. Only b is missing
                    // from xsltParameters, so only b is removed.
                    if (!xsltParameters.Contains(uv, comparer))
                    {
                        unusedVariables.Add(uv);
                    }
                }

                foreach (VariableWithDescription uv in unusedVariables)
                {
                    // Each removal drops the row from the grid and also from
                    // WorkingMapping.Parameters, together with any value entered for it.
                    ParameterBinding.Remove(uv);
                }
            }
            catch (Exception ex)
            {
                // A parse error is raised by XDocument.Load before any row is added, so the grid
                // is left as it was and only the message is shown.
                MessageBox.Show(this, ex.Message, "Auto Mapper", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        } // END UpdateParameters method

        /// <summary>
        /// Reads top-level xsl:param elements, adds any not already bound, and returns every
        /// declared parameter so UpdateParameters can spot the unused ones.
        /// </summary>
        private List<VariableWithDescription> AddParameters(XmlReader reader)
        {
            // Holds every declared param, whether it was already bound or not, for the caller's
            // removal pass.
            List<VariableWithDescription> parameters = new List<VariableWithDescription>();

            try
            {
                // Load reads the whole stylesheet through the reader, and the namespace manager on
                // the next line reuses the reader's NameTable.
                XDocument xdoc = XDocument.Load(reader);
                XmlNamespaceManager xmlns = new XmlNamespaceManager(reader.NameTable);
                // The prefix is bound to the XSLT namespace URI, so matching works whatever prefix
                // the file itself uses.
                xmlns.AddNamespace("xsl", "http://www.w3.org/1999/XSL/Transform");
                // Only params that are direct children of an xsl:stylesheet root are read. Params
                // inside templates are ignored.
                IEnumerable<XElement> xelParams = xdoc.XPathSelectElements("xsl:stylesheet/xsl:param", xmlns);
                VariableKeyAndDescriptionComparer comparer = new VariableKeyAndDescriptionComparer();

                foreach (XElement xelParam in xelParams)
                {
                    // Params without a name attribute are skipped entirely. They get no row and do
                    // not keep an existing row from being removed.
                    XAttribute xaName = xelParam.Attribute("name");

                    if (xaName != null)
                    {
                        // Stays empty when no comment follows. An empty description still takes
                        // part in the key-and-description match.
                        string desc = string.Empty;

                        // The description is a comment right after the param, optionally after one
                        // text node. For example, <xsl:param name="a"/> followed by a newline and
                        // <!-- Account --> gives "Account".
                        if (xelParam.NextNode != null)
                        {
                            XNode next = xelParam.NextNode; // text or comment

                            // A comment placed directly after the param, with no whitespace
                            // between them, is used as is.
                            if (next.NodeType == XmlNodeType.Comment)
                            {
                                desc = ((XComment)next).Value.Trim();
                            }
                            else if (next.NodeType == XmlNodeType.Text)
                            {
                                // Only one text node is skipped. If an element comes next instead
                                // of a comment, the description stays empty.
                                if (next.NextNode != null)
                                {
                                    if (next.NextNode.NodeType == XmlNodeType.Comment)
                                    {
                                        desc = ((XComment)next.NextNode).Value.Trim();
                                    }
                                }
                            }
                        }

                        // The comparer matches on key and description. Editing a param's comment
                        // therefore makes it a new row, and the old row and its value are dropped.
                        VariableWithDescription vwd = new VariableWithDescription(xaName.Value, (QuaberiaObject)string.Empty, false, desc);

                        // Contains with this comparer checks only key and description, so the
                        // Value, which starts as an empty string here, plays no part in the match.
                        if (!ParameterBinding.Contains(vwd, comparer))
                        {
                            // The default value comes from the element's text content and applies
                            // only to parameters not already in the grid.
                            if (!string.IsNullOrEmpty(xelParam.Value))
                            {
                                // xelParam.Value is the element's text content, so <xsl:param
                                // name="n">5</xsl:param> gives "5". A select attribute is not
                                // read.
                                vwd.Value = (QuaberiaObject)xelParam.Value;
                            }

                            // Adding through ParameterBinding appends to WorkingMapping.Parameters
                            // and shows the new row in the grid.
                            ParameterBinding.Add(vwd);
                        }

                        // Existing parameters are listed too, so the removal step keeps them.
                        parameters.Add(vwd);
                    }
                }

                return parameters;
            }
            catch (XmlException xEx)
            {
                // Parse errors are rethrown with the line and column where parsing failed.
                throw new Exception(string.Format("Unable to parse the XSLT file. Error at line {0}, col {1}.", xEx.LineNumber, xEx.LinePosition), xEx);
            }
        } // END AddParameters method

        private void dgvParams_CellEnter(object sender, DataGridViewCellEventArgs e)
        {
            // The button is a square as tall as the cell, placed on its right edge. A
            // 22-pixel-high cell gets a 22x22 button at rec.Right - 22.
            if (e.ColumnIndex == 2)
            {
                // Passing true returns only the displayed part of the cell, so the button lines up
                // with what is visible.
                Rectangle rec = dgvParams.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, true);
                this.btnQuaberiaObjectEditor.Height = rec.Height;
                this.btnQuaberiaObjectEditor.Width = rec.Height;
                this.btnQuaberiaObjectEditor.Location = new Point(rec.Right - btnQuaberiaObjectEditor.Width, rec.Y);
                this.btnQuaberiaObjectEditor.Visible = true;
            }
            else
            {
                this.btnQuaberiaObjectEditor.Visible = false;
            }
        } // END dgvParams_CellEnter method

        /// <summary>
        /// Copies the edited text into the cell's value before the edit is committed.
        /// </summary>
        private void dgvParams_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            if (dgvParams.SelectedCells.Count > 0)
            {
                if (dgvParams.SelectedCells[0] != null)
                {
                    // EditedFormattedValue is the text in the editing control, read before the
                    // grid parses it into the cell's Value.
                    if (dgvParams.SelectedCells[0].ColumnIndex == 2)
                    {
                        // An existing QuaberiaObject is updated in place so it keeps its identity.
                        // Anything else is replaced with a new wrapper.
                        if (dgvParams.SelectedCells[0].Value != null && dgvParams.SelectedCells[0].Value is QuaberiaObject)
                        {
                            ((QuaberiaObject)dgvParams.SelectedCells[0].Value).Value = dgvParams.SelectedCells[0].EditedFormattedValue;
                        }
                        else
                        {
                            dgvParams.SelectedCells[0].Value = new QuaberiaObject(dgvParams.SelectedCells[0].EditedFormattedValue);
                        }
                    }
                }
            }
        } // END dgvParams_CellValidating method

        /// <summary>
        /// Keeps the editor button over the selected cell while the grid scrolls.
        /// </summary>
        private void dgvParams_Scroll(object sender, ScrollEventArgs e)
        {
            if (this.btnQuaberiaObjectEditor != null)
            {
                if (this.btnQuaberiaObjectEditor.Visible)
                {
                    if (dgvParams.SelectedCells[0] != null)
                    {
                        // Only the location changes. The size set in CellEnter still fits because
                        // the user cannot resize rows.
                        Rectangle rec = dgvParams.GetCellDisplayRectangle(dgvParams.SelectedCells[0].ColumnIndex, dgvParams.SelectedCells[0].RowIndex, true);
                        this.btnQuaberiaObjectEditor.Location = new Point(rec.Right - btnQuaberiaObjectEditor.Width, rec.Y);
                    }
                }
            }
        } // END dgvParams_Scroll method

        /// <summary>
        /// Opens a text-editor dialog for the object in the selected Value cell.
        /// </summary>
        private void btnQuaberiaObjectEditor_Click(object sender, EventArgs e)
        {
            if (dgvParams.SelectedCells[0] != null)
            {
                if (dgvParams.SelectedCells[0].ColumnIndex == 2)
                {
                    // The dialog receives the cell's current object, and the using block disposes
                    // the form whether or not OK was chosen.
                    using (QuaberiaObjectForm<TextEditor> frm = new QuaberiaObjectForm<TextEditor>((QuaberiaObject)dgvParams.SelectedCells[0].Value))
                    {
                        // Only an OK result replaces the cell's value with the edited object.
                        if (frm.ShowDialog() == DialogResult.OK)
                        {
                            // The assignment goes through the binding to that row's Value in
                            // WorkingMapping.Parameters.
                            dgvParams.SelectedCells[0].Value = frm.QuaberiaObject;
                        }
                    }
                }
            }
        } // END btnQuaberiaObjectEditor_Click method

        private void btnOk_Click(object sender, EventArgs e)
        {
            try
            {
                string errors;

                // Stylesheets are resolved again before closing. On failure the dialog stays open
                // and shows the errors.
                if (AutoMapperXsltHelper.GetXslts(WorkingMapping, out errors))
                {
                    // DialogResult is set before Close so FormClosing skips the discard prompt.
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                }
                else
                {
                    MessageBox.Show(this, errors, "Auto Mapper", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "Auto Mapper", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        } // END btnOk_Click method

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Cancel still passes through FormClosing, which asks before discarding changes. If
            // the user answers No, the form stays open.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        } // END btnCancel_Click method

        /// <summary>
        /// Opens the stylesheet for customising: in the XSLT Builder extension when it is installed
        /// and enabled, otherwise in XsltEditorForm.
        /// </summary>
        private void btnCustomise_Click(object sender, EventArgs e)
        {
            try
            {
                // The setting is read once, so both checks below see the same value.
                bool xsltBuilderDisabled = Core.Settings.Instance.DisableXsltBuilder;

                if (!XSLTBuilderHelper.IsInstalled || xsltBuilderDisabled)
                {
                    // The warning is shown once per run. The RunTime flag is cleared after it
                    // appears.
                    if (RunTime.ShowAutoMapperEditorWarningMessage)
                    {
                        MessageBox.Show(this, "The XSLT Builder extension is not installed or disabled, so the default text editor will be opened." + 
                            "\n\nYou can install the XSLT Builder extension from the Extensions Manager (Manage → Extension). If you already have the extension installed, " +
                            "you can enable it from the Options form (Tools → Options)", "Xslt Builder", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        RunTime.ShowAutoMapperEditorWarningMessage = false;
                    }
                }

                // This condition is the exact inverse of the one above, so each click takes
                // exactly one of the two branches that follow.
                if (XSLTBuilderHelper.IsInstalled && !xsltBuilderDisabled)
                {
                    // The external builder receives a task built from the current task but
                    // carrying the working mapping.
                    AutoMapperTask tempTask = new AutoMapperTask();
                    // The copy carries the current task's identity and files, together with the
                    // mapping being edited in this form.
                    tempTask.Id = Task.Id;
                    tempTask.Parent = Task.Parent;
                    tempTask.InputFile = Task.InputFile;
                    tempTask.Mapping = WorkingMapping;
                    tempTask.OutputFile = Task.OutputFile;

                    string errors;
                    AutoMapperXsltHelper.GetXslts(WorkingMapping, out errors);

                    XSLTBuilderHelper.Launch(tempTask);
                }
                else
                {
                   string errorMessage = string.Empty;

                    // The text editor needs resolved stylesheets, so GetXslts must succeed before
                    // it opens.
                    if (AutoMapperXsltHelper.GetXslts(WorkingMapping, out errorMessage))
                    {
                        // The editor form receives WorkingMapping, and ShowDialog(this) makes this
                        // form its owner while it is open.
                        using (XsltEditorForm frm = new XsltEditorForm(WorkingMapping))
                        {
                            frm.ShowDialog(this);
                        }

                        // The editor may have changed the stylesheet's parameters, so they are
                        // read again.
                        UpdateParameters();
                    }
                    else
                    {
                        MessageBox.Show(this, errorMessage, "Auto Mapper", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "Auto Mapper", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        } // END btnCustomise_Click method

        /// <summary>
        /// Also runs when the form is closed from the title bar. DialogResult is not OK there, so
        /// that path asks for confirmation too.
        /// </summary>
        private void XsltEditorForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing without OK after changes asks for confirmation. No is the default button,
            // and anything but Yes cancels the close.
            if (this.DialogResult != DialogResult.OK && !WorkingMapping.Equals(OriginalMapping))
            {
                if (DialogResult.Yes != MessageBox.Show("Changes have been made to the mapping. Are you sure you want to discard them?", "Auto Mapper", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2))
                {
                    e.Cancel = true;
                }
            }
        } // END XsltEditorForm_FormClosing method

        /// <summary>
        /// Each combo is enabled only once the choice before it has been made, and Customise only
        /// once the mapping is fully configured.
        /// </summary>
        private void EnableControls()
        {
            // Example: input editing is on, a format is chosen and the type is empty, and output
            // editing is on. Then the input format and type combos are enabled, both output combos
            // are disabled, and Customise follows IsConfigured.
            if (WorkingMapping.InputEditingEnabled)
            {
                comboInputFormat.Enabled = true;
                comboInputType.Enabled = !string.IsNullOrEmpty(WorkingMapping.InputFormat);
            }
            else
            {
                comboInputFormat.Enabled = false;
                comboInputType.Enabled = false;
            }

            if (WorkingMapping.OutputEditingEnabled)
            {
                comboOutputFormat.Enabled = !string.IsNullOrEmpty(WorkingMapping.InputType);
                comboOutputType.Enabled = !string.IsNullOrEmpty(WorkingMapping.OutputFormat);
            }
            else
            {
                comboOutputFormat.Enabled = false;
                comboOutputType.Enabled = false;
            }

            btnCustomise.Enabled = WorkingMapping.IsConfigured();
        } // END EnableControls method

        /// <summary>
        /// Disposes the designer container when disposing, then lets Form dispose its child
        /// controls, which include the editor button added to the grid.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        } // END Dispose method

        /// <summary>
        /// Builds the layout: input combos in the Input File group, output combos in the Output
        /// File group and the parameter grid in its own group, with the handlers above wired to
        /// their events. The grid uses single-cell selection, Fill column sizing and no user-added
        /// or user-deleted rows.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(AutoMapperConfigForm));
            this.comboInputFormat = new ComboBox();
            this.label1 = new Label();
            this.label2 = new Label();
            this.panel1 = new Panel();
            this.label6 = new Label();
            this.label5 = new Label();
            this.pictureBox1 = new PictureBox();
            this.btnCancel = new Button();
            this.btnOk = new Button();
            this.comboInputType = new ComboBox();
            this.label3 = new Label();
            this.comboOutputFormat = new ComboBox();
            this.btnCustomise = new Button();
            this.label7 = new Label();
            this.comboOutputType = new ComboBox();
            this.groupBox2 = new GroupBox();
            this.groupBox3 = new GroupBox();
            this.dgvParams = new DataGridView();
            this.groupBox4 = new GroupBox();
            this.label9 = new Label();
            this.pictureBox2 = new PictureBox();
            this.panel1.SuspendLayout();
            ((ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            ((ISupportInitialize)(this.dgvParams)).BeginInit();
            this.groupBox4.SuspendLayout();
            ((ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.SuspendLayout();
            // 
            // comboInputFormat
            // 
            this.comboInputFormat.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.comboInputFormat.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboInputFormat.FormattingEnabled = true;
            this.comboInputFormat.Location = new Point(69, 28);
            this.comboInputFormat.Name = "comboInputFormat";
            this.comboInputFormat.Size = new Size(196, 21);
            this.comboInputFormat.TabIndex = 0;
            this.comboInputFormat.SelectedIndexChanged += new EventHandler(this.comboInputFormat_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(6, 31);
            this.label1.Name = "label1";
            this.label1.Size = new Size(39, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Format";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(6, 31);
            this.label2.Name = "label2";
            this.label2.Size = new Size(39, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Format";
            // 
            // panel1
            // 
            this.panel1.BackColor = Color.White;
            this.panel1.Controls.Add(this.label6);
            this.panel1.Controls.Add(this.label5);
            this.panel1.Controls.Add(this.pictureBox1);
            this.panel1.Dock = DockStyle.Top;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(624, 65);
            this.panel1.TabIndex = 19;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new Point(13, 37);
            this.label6.Name = "label6";
            this.label6.Size = new Size(439, 13);
            this.label6.TabIndex = 4;
            this.label6.Text = "Please configure how you would like the data in the input file to be mapped.";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new Font("Microsoft Sans Serif", 14F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label5.ForeColor = SystemColors.ControlDark;
            this.label5.Location = new Point(12, 11);
            this.label5.Name = "label5";
            this.label5.Size = new Size(119, 24);
            this.label5.TabIndex = 4;
            this.label5.Text = "Auto Mapper";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.pictureBox1.Location = new Point(504, 12);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(107, 38);
            this.pictureBox1.TabIndex = 3;
            this.pictureBox1.TabStop = false;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.Location = new Point(541, 405);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(71, 25);
            this.btnCancel.TabIndex = 20;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOk.Location = new Point(464, 405);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(71, 25);
            this.btnOk.TabIndex = 21;
            this.btnOk.Text = "Ok";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            // 
            // comboInputType
            // 
            this.comboInputType.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.comboInputType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboInputType.FormattingEnabled = true;
            this.comboInputType.Items.AddRange(new object[] {
            "Please select an input file format"});
            this.comboInputType.Location = new Point(69, 55);
            this.comboInputType.Name = "comboInputType";
            this.comboInputType.Size = new Size(196, 21);
            this.comboInputType.TabIndex = 22;
            this.comboInputType.SelectedIndexChanged += new EventHandler(this.comboInputType_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(6, 58);
            this.label3.Name = "label3";
            this.label3.Size = new Size(57, 13);
            this.label3.TabIndex = 23;
            this.label3.Text = "Data Type";
            // 
            // comboOutputFormat
            // 
            this.comboOutputFormat.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.comboOutputFormat.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboOutputFormat.FormattingEnabled = true;
            this.comboOutputFormat.Items.AddRange(new object[] {
            "Please select a data type"});
            this.comboOutputFormat.Location = new Point(69, 28);
            this.comboOutputFormat.Name = "comboOutputFormat";
            this.comboOutputFormat.Size = new Size(196, 21);
            this.comboOutputFormat.TabIndex = 24;
            this.comboOutputFormat.SelectedIndexChanged += new EventHandler(this.comboOutputFormat_SelectedIndexChanged);
            // 
            // btnCustomise
            // 
            this.btnCustomise.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnCustomise.Location = new Point(12, 405);
            this.btnCustomise.Name = "btnCustomise";
            this.btnCustomise.Size = new Size(122, 28);
            this.btnCustomise.TabIndex = 31;
            this.btnCustomise.Text = "Customise Mapping";
            this.btnCustomise.UseVisualStyleBackColor = true;
            this.btnCustomise.Click += new EventHandler(this.btnCustomise_Click);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new Point(6, 58);
            this.label7.Name = "label7";
            this.label7.Size = new Size(57, 13);
            this.label7.TabIndex = 27;
            this.label7.Text = "Data Type";
            // 
            // comboOutputType
            // 
            this.comboOutputType.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.comboOutputType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboOutputType.FormattingEnabled = true;
            this.comboOutputType.Items.AddRange(new object[] {
            "Please select an input file format"});
            this.comboOutputType.Location = new Point(69, 55);
            this.comboOutputType.Name = "comboOutputType";
            this.comboOutputType.Size = new Size(196, 21);
            this.comboOutputType.TabIndex = 26;
            this.comboOutputType.SelectedIndexChanged += new EventHandler(this.comboOutputType_SelectedIndexChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.comboInputFormat);
            this.groupBox2.Controls.Add(this.comboInputType);
            this.groupBox2.Location = new Point(12, 71);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new Size(271, 91);
            this.groupBox2.TabIndex = 29;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Input File";
            // 
            // groupBox3
            // 
            this.groupBox3.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.groupBox3.Controls.Add(this.label2);
            this.groupBox3.Controls.Add(this.comboOutputFormat);
            this.groupBox3.Controls.Add(this.label7);
            this.groupBox3.Controls.Add(this.comboOutputType);
            this.groupBox3.Location = new Point(341, 71);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new Size(271, 91);
            this.groupBox3.TabIndex = 30;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Output File";
            // 
            // dgvParams
            // 
            this.dgvParams.AllowUserToAddRows = false;
            this.dgvParams.AllowUserToDeleteRows = false;
            this.dgvParams.AllowUserToResizeRows = false;
            this.dgvParams.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dgvParams.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvParams.BackgroundColor = Color.White;
            this.dgvParams.BorderStyle = BorderStyle.Fixed3D;
            this.dgvParams.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
            this.dgvParams.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvParams.GridColor = SystemColors.ControlLight;
            this.dgvParams.Location = new Point(8, 45);
            this.dgvParams.MultiSelect = false;
            this.dgvParams.Name = "dgvParams";
            this.dgvParams.RowHeadersVisible = false;
            this.dgvParams.SelectionMode = DataGridViewSelectionMode.CellSelect;
            this.dgvParams.Size = new Size(584, 158);
            this.dgvParams.TabIndex = 31;
            this.dgvParams.CellEnter += new DataGridViewCellEventHandler(this.dgvParams_CellEnter);
            this.dgvParams.CellValidating += new DataGridViewCellValidatingEventHandler(this.dgvParams_CellValidating);
            this.dgvParams.Scroll += new ScrollEventHandler(this.dgvParams_Scroll);
            // 
            // groupBox4
            // 
            this.groupBox4.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.groupBox4.Controls.Add(this.label9);
            this.groupBox4.Controls.Add(this.dgvParams);
            this.groupBox4.Location = new Point(13, 181);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new Size(598, 209);
            this.groupBox4.TabIndex = 32;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Parameters";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new Point(6, 22);
            this.label9.Name = "label9";
            this.label9.Size = new Size(561, 13);
            this.label9.TabIndex = 36;
            this.label9.Text = "If any additional data is required in the mapping, it will be listed below. You can enter the values in the boxes provided.";
            // 
            // pictureBox2
            // 
            this.pictureBox2.Anchor = AnchorStyles.Top;
            this.pictureBox2.Image = global::Quaberia.Tasks.Properties.Resources.arrow_right;
            this.pictureBox2.Location = new Point(297, 106);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new Size(32, 32);
            this.pictureBox2.TabIndex = 28;
            this.pictureBox2.TabStop = false;
            // 
            // AutoMapperConfigForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(624, 442);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.btnCustomise);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.pictureBox2);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.panel1);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new Size(640, 481);
            this.Name = "AutoMapperConfigForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Auto Mapper Configuration";
            this.FormClosing += new FormClosingEventHandler(this.XsltEditorForm_FormClosing);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((ISupportInitialize)(this.pictureBox1)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((ISupportInitialize)(this.dgvParams)).EndInit();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            ((ISupportInitialize)(this.pictureBox2)).EndInit();
            this.ResumeLayout(false);
        } // END InitializeComponent method
    }
}
