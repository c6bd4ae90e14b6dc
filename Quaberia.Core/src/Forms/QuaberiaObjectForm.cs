/*
 * Lets the user choose how a QuaberiaObject gets its value (static text, a file, a URI, a
 * variable, a list, a task property or the previous value) and edit that value, working on a clone
 * of the object passed in. Initialise fills the type and variable combos and then pushes the clone
 * through the QuaberiaObject setter. The setter selects the type, so that
 * cmbType_SelectedIndexChanged enables, hides and relabels the controls, and then loads the value
 * into txtValue, cmbVariable, _list or _property. The getter reverses this by copying control
 * state back into the same clone, which callers read once the dialog closes. The Edit button opens
 * a TEditor, the built-in TextEditor, a list form, a property picker or the system's default
 * editor; the default editor is tracked by a FileSystemWatcher until StopExternalEditorWatch tears
 * it down.
 */
using System;
using System.Windows.Forms;
using System.IO;
using Quaberia.Core.Objects;
using System.Diagnostics;
using System.ComponentModel;
using System.Data;
using System.Collections.Generic;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Helpers;
using Quaberia.Core.UI;
using Quaberia.Core.Attributes;
using System.Linq;
using Quaberia.Core.Extensions;
using System.Threading.Tasks;
using Quaberia.Authentication.Core;

namespace Quaberia.Core.Forms
{
    /// <summary>
    /// Allows the user to specify a <see cref="Quaberia.Core.Objects.QuaberiaObject"/<br/>
    /// This will be a static value, a variable, a file or a list
    /// </summary>
    /// <typeparam name="TEditor">You may provide your own custom editor returning a <see cref="string"/
    /// object in the ShowText() method. That in turn is used as the value of the selected QuaberiaObject.<br/><br/>
    /// To realise the implementation your object needs to conform to <see cref="Quaberia.Core.Interfaces.ITextEditor"/>
    /// </typeparam>
    public partial class QuaberiaObjectForm<TEditor> : Form where TEditor : class, ITextEditor, new()
    {
        #region Private Properties
        /// <summary>
        /// The clone being edited; the getter writes control state into it and returns this same
        /// instance, so every read of QuaberiaObject yields one shared object.
        /// </summary>
        private QuaberiaObject _quaberiaObject;
        /// <summary>
        /// Passed to each editor and to the task property picker; null when a constructor without a
        /// task is used.
        /// </summary>
        private Task _task;
        /// <summary>
        /// Name from a TextEditorNameAttribute on TEditor; null when there is none, and then the
        /// Edit button uses DefaultEditButtonText for file, URI and static types too.
        /// </summary>
        private string _customEditButtonText;
        /// <summary>
        /// Upper bound for the built-in editor, compared in ShowTextEditor with a file's length in
        /// bytes or with a string's length in characters; anything larger goes to the default
        /// editor or is not opened.
        /// </summary>
        private const long MaxTextEditorFileSize = 26214400;
        private const string DefaultEditButtonText = "&Edit";
        /// <summary>
        /// Shown in txtValue when the object is encrypted and the user has no view access; txtValue
        /// is then read-only, which stops the getter from writing the placeholder back over the
        /// real value.
        /// </summary>
        private const string EncryptedDataPlaceholder = "(Encrypted Data)";
        /// <summary>
        /// True from a completed external editor launch until StopExternalEditorWatch runs;
        /// StopExternalEditorWatch does nothing while it is false.
        /// </summary>
        private bool _isEditing;
        private FileSystemWatcher _editingFileWatcher;
        private Process _defaultEditorProcess;
        /// <summary>
        /// Marks _editingFilePath as a temp copy of static text: only then are watcher changes read
        /// back, and only then is the file deleted when watching stops.
        /// </summary>
        private bool _isTempFile;
        private string _editingFilePath = string.Empty;
        #endregion

        #region Public Properties
        /// <summary>
        /// Gets the <see cref="Quaberia.Core.Objects.QuaberiaObject"/> to use
        /// </summary>
        public QuaberiaObject QuaberiaObject
        {
            get
            {
                // The type always comes from the combo, not from the stored object, so switching
                // type in the UI changes what is read back.
                _quaberiaObject.Type = (QuaberiaObjectType)cmbType.SelectedValue;

                // PreviousValue has no case here, so its Value is left as stored.
                switch (_quaberiaObject.Type)
                {
                    case QuaberiaObjectType.StaticValue:
                        // A read-only txtValue holds EncryptedDataPlaceholder, so the stored
                        // encrypted value is kept as it is.
                        if (!txtValue.ReadOnly)
                        {
                            _quaberiaObject.Value = txtValue.Text;
                        }
                        break;

                    case QuaberiaObjectType.FileValue:
                    case QuaberiaObjectType.UriValue:
                        _quaberiaObject.Value = txtValue.Text;
                        break;

                    case QuaberiaObjectType.VariableValue:
                        _quaberiaObject.Value = cmbVariable.Text;
                        break;

                    // List and property values live in _list and _property rather than in a
                    // control, since txtValue shows only a summary of them.
                    case QuaberiaObjectType.ListValue:
                        _quaberiaObject.Value = _list;
                        break;

                    case QuaberiaObjectType.TaskProperty:
                        _quaberiaObject.Value = _property;
                        break;
                }

                // Flags are copied for every type, including types whose checkboxes the type
                // handler disabled and cleared.
                _quaberiaObject.UseRazorEngine = chkRazorTemplate.Checked;
                _quaberiaObject.ReadContentsOfFile = chkReadContentsOfFile.Checked;
                _quaberiaObject.UseEncryption = chkUseEncryption.Checked;

                return _quaberiaObject;
            }

            set
            {
                _quaberiaObject = value;

                // Setting SelectedValue raises SelectedIndexChanged only when the selection
                // changes, so when the type already matches, the handler is called directly;
                // either way it runs after _quaberiaObject is stored and so sees the new object's
                // UseEncryption.
                if ((int)cmbType.SelectedValue != (int)_quaberiaObject.Type)
                {
                    cmbType.SelectedValue = (int)_quaberiaObject.Type;
                }
                else
                {
                    cmbType_SelectedIndexChanged(cmbType, null);
                }

                switch (_quaberiaObject.Type)
                {
                    case QuaberiaObjectType.StaticValue:
                        // ReadOnly was just set by the type handler: true only when the object is
                        // encrypted and the user lacks view access.
                        if (!txtValue.ReadOnly)
                        {
                            txtValue.Text = _quaberiaObject.Value.ToString();
                        }
                        else
                        {
                            txtValue.Text = EncryptedDataPlaceholder;
                        }
                        break;

                    case QuaberiaObjectType.FileValue:
                    case QuaberiaObjectType.UriValue:
                        txtValue.Text = _quaberiaObject.Value.ToString();
                        break;

                    case QuaberiaObjectType.ListValue:
                        try
                        {
                            // A list may arrive as QuaberiaObjects or as plain strings. Strings are
                            // wrapped one by one. Any other value, or a failed conversion, leaves
                            // an empty list, so UpdateListText always has a list to count.
                            if (_quaberiaObject.Value is List<QuaberiaObject>)
                            {
                                _list = (List<QuaberiaObject>)_quaberiaObject.Value;
                            }
                            else if (_quaberiaObject.Value is List<string>)
                            {
                                _list = new List<QuaberiaObject>();
                                foreach (var item in _quaberiaObject.Value as List<string>)
                                {
                                    _list.Add(new QuaberiaObject(item));
                                }
                            }
                        }
                        catch (Exception)
                        {
                            _list = new List<QuaberiaObject>();
                        }

                        UpdateListText();
                        break;

                    case QuaberiaObjectType.VariableValue:
                        // cmbVariable is a DropDownList, so setting Text selects the item whose
                        // text matches.
                        cmbVariable.Text = _quaberiaObject.Value.ToString();
                        break;

                    case QuaberiaObjectType.TaskProperty:
                        // The as cast gives null for a Value of any other type.
                        _property = _quaberiaObject.Value as TaskPropertyPointer;
                        UpdatePropertyText();
                        break;
                }

                // Checkboxes are set last, after the type handler, so the object's stored flags
                // win over the values the handler set.
                chkRazorTemplate.Checked = _quaberiaObject.UseRazorEngine;
                chkReadContentsOfFile.Checked = _quaberiaObject.ReadContentsOfFile;
                chkUseEncryption.Checked = _quaberiaObject.UseEncryption;
            }
        }
        /// <summary>
        /// Working copy of the list value, kept apart so ShowListEditor and UpdateListText can act
        /// on it between getter calls.
        /// </summary>
        private List<QuaberiaObject> _list { get; set; }
        /// <summary>
        /// Passed untouched to each editor as AdditionalParams; null from the shorter constructors.
        /// </summary>
        private object[] _editorParams { get; set; }
        /// <summary>
        /// Pointer shown by UpdatePropertyText and offered to the picker as its starting selection.
        /// </summary>
        private TaskPropertyPointer _property { get; set; }
        #endregion

        #region Constructor
        /// <summary>
        /// Allows the user to specify a <see cref="Quaberia.Core.Objects.QuaberiaObject"/><br/>
        /// This will be a static value, a variable, a file or a list
        /// </summary>
        /// <param name="quaberiaObject"><see cref="Quaberia.Core.Objects.QuaberiaObject"/> which this form will manage</param>
        /// <param name="task"></param>
        /// <param name="editorParams">Additional parameters to pass to your ITextEditor implementation</param>
        public QuaberiaObjectForm(QuaberiaObject quaberiaObject, Task task, object[] editorParams)
        {
            // Initialise builds the controls and loads the clone before _task, _editorParams and
            // the custom button text are set, so while it loads, those are still null and the Edit
            // text is the default.
            Initialise(quaberiaObject);

            _task = task;
            _editorParams = editorParams;

            // Every TextEditorNameAttribute on TEditor is applied in turn, so with more than one,
            // the last one enumerated wins.
            foreach(var customAttribute in Attribute.GetCustomAttributes(typeof(TEditor)))
            {
                if(customAttribute is TextEditorNameAttribute)
                {
                    var attr = (TextEditorNameAttribute)customAttribute;
                    _customEditButtonText = attr.Name;
                    // The button text is set here directly because the type handler already ran
                    // inside Initialise while _customEditButtonText was null.
                    btnEdit.Text = _customEditButtonText;
                }
            }
        }

        /// <summary>
        /// Allows the user to specify a <see cref="Quaberia.Core.Objects.QuaberiaObject"/><br/>
        /// This will be a static value, a variable, a file or a list
        /// </summary>
        /// <param name="quaberiaObject"><see cref="Quaberia.Core.Objects.QuaberiaObject"/> which this form will manage</param>
        public QuaberiaObjectForm(QuaberiaObject quaberiaObject)
            : this(quaberiaObject, null, null)
        {
        }

        /// <summary>
        /// Allows the user to specify a <see cref="Quaberia.Core.Objects.QuaberiaObject"/><br/>
        /// This will be a static value, a variable, a file or a list
        /// </summary>
        /// <param name="quaberiaObject"><see cref="Quaberia.Core.Objects.QuaberiaObject"/> which this form will manage</param>
        /// <param name="task"></param>
        public QuaberiaObjectForm(QuaberiaObject quaberiaObject, Task task)
            : this(quaberiaObject, task, null)
        {
        }

        private void Initialise(QuaberiaObject quaberiaObject)
        {
            // Controls must exist before any combo is filled or the setter runs.
            InitializeComponent();

            // Defaults, so the list and property types have something to show even when the object
            // holds neither.
            _list = new List<QuaberiaObject>();
            _property = new TaskPropertyPointer();

            // The type combo is filled from the enum; the setter compares its SelectedValue as an
            // int.
            cmbType.SetEnumDataSource(typeof(QuaberiaObjectType));

            cmbVariable.Items.Clear();

            //Workflow Variables
            cmbVariable.Items.Add(new ComboBoxItem(" -- Workflow Variables -- ", false));
            // Three non-selectable ComboBoxItem headers split the list into workflow, application
            // and system variables, and cmbVariable_SelectedIndexChanged keeps them from being
            // chosen. Variables whose Value is the object passed in (judged by !=) are left out of
            // both variable groups.
            if (RunTime.ActiveWorkflow != null && RunTime.ActiveWorkflow.Variables != null)
            {
                foreach (Variable v in RunTime.ActiveWorkflow.Variables.Where(v => v.Value != quaberiaObject))
                {
                    cmbVariable.Items.Add(v.Key);
                }
            }

            // Global Variables
            cmbVariable.Items.Add(new ComboBoxItem(" -- Application Variables -- ", false));
            if (RunTime.Variables != null)
            {
                foreach (Variable v in RunTime.Variables.Where(v => v.Value != quaberiaObject))
                {
                    cmbVariable.Items.Add(v.Key);
                }
            }

            cmbVariable.Items.Add(new ComboBoxItem(" -- System Variables -- ", false));
            // System variables are listed by their enum names.
            foreach (SystemVariableType sv in Enum.GetValues(typeof(SystemVariableType)))
            {
                cmbVariable.Items.Add(sv.ToString());
            }

            // ComboBoxItem headers show their Key; plain string items have no Key member, so they
            // show their own text.
            cmbVariable.DisplayMember = "Key";

            // Preselects the first item whose text equals the value's text; ComboBoxItem has no
            // ToString of its own, so headers never match. For example, a value "Counter" selects
            // the item "Counter" in whichever group lists it first.
            for (int i = 0; i < cmbVariable.Items.Count; i++)
            {
                if (cmbVariable.Items[i].ToString() == quaberiaObject.Value.ToString())
                {
                    cmbVariable.SelectedIndex = i;
                    break;
                }
            }

            // The form edits a clone. The caller's object changes only through what it reads back
            // from QuaberiaObject.
            QuaberiaObject = quaberiaObject.Clone();
        }
        #endregion

        #region Events
        private void btnOk_Click(object sender, EventArgs e)
        {
            // Callers read QuaberiaObject after the dialog returns OK; the form itself commits
            // nothing.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            // Browse is enabled only for the File and URI types, so other types do nothing here.
            var dataType = (QuaberiaObjectType)cmbType.SelectedValue;

            switch (dataType)
            {
                case QuaberiaObjectType.FileValue:
                    ShowFileBrowser();
                    break;

                case QuaberiaObjectType.UriValue:
                    ShowUriBrowser();
                    break;
            }
        }

        private void ShowFileBrowser()
        {
            try
            {
                using (OpenFileDialog fd = new OpenFileDialog())
                {
                    // Existence checks are off so that a path to a file not yet created can be
                    // chosen.
                    fd.CheckFileExists = false;
                    fd.CheckPathExists = false;
                    fd.FileName = System.IO.Path.GetFileName(txtValue.Text);
                    fd.Multiselect = false;

                    // Relative paths are resolved against the active workflow's working directory,
                    // or against the runtime one when no workflow is open.
                    var workingDirectory = RunTime.ActiveWorkflow != null ? RunTime.ActiveWorkflow.WorkingDirectory : RunTime.WorkingDirectory;

                    // The dialog starts in the typed path's folder if that path is absolute, in
                    // that folder under the working directory if it is relative, and otherwise in
                    // the working directory itself; for example, "data\in.csv" with working
                    // directory "C:\Flows" starts in "C:\Flows\data".
                    if (Path.IsPathRooted(txtValue.Text))
                    {
                        fd.InitialDirectory = System.IO.Path.GetDirectoryName(txtValue.Text);
                    }
                    else if (!string.IsNullOrWhiteSpace(txtValue.Text))
                    {
                        fd.InitialDirectory = System.IO.Path.Combine(workingDirectory, System.IO.Path.GetDirectoryName(txtValue.Text));
                    }
                    else
                    {
                        fd.InitialDirectory = workingDirectory;
                    }

                    if (fd.ShowDialog(this) == DialogResult.OK)
                    {
                        // The chosen file is stored relative to the working directory when it lies
                        // inside it.
                        txtValue.Text = GetRelativePath(workingDirectory, System.IO.Path.GetFullPath(fd.FileName));
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors from bad path text or from the dialog are shown, and txtValue is left
                // unchanged.
                MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private string GetRelativePath(string workingDirectory, string file)
        {
            // The trailing separator is required, so "C:\Flows2\a.txt" is not cut for working
            // directory "C:\Flows", while "C:\Flows\data\a.txt" becomes "data\a.txt" by dropping
            // the directory's length plus one. The comparison is case-sensitive, and any other
            // path is returned whole.
            if (file.StartsWith(workingDirectory + "\\"))
            {
                file = file.Substring(workingDirectory.Length + 1);
            }

            return file;
        }

        private void ShowUriBrowser()
        {
            using (FolderBrowserDialog fd = new FolderBrowserDialog())
            {
                fd.ShowNewFolderButton = true;

                // An existing folder in txtValue is the starting point; otherwise the working
                // directory is.
                if (Directory.Exists(txtValue.Text))
                {
                    fd.SelectedPath = txtValue.Text;
                }
                else
                {
                    fd.SelectedPath = RunTime.ActiveWorkflow != null ? RunTime.ActiveWorkflow.WorkingDirectory : RunTime.WorkingDirectory;
                }

                if (fd.ShowDialog(this) == DialogResult.OK)
                {
                    txtValue.Text = fd.SelectedPath;
                }
            }
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            // Static, File and URI go to a text editor, and List and TaskProperty to their own
            // forms; Variable and PreviousValue have Edit disabled and no case.
            var dataType = (QuaberiaObjectType)cmbType.SelectedValue;

            switch (dataType)
            {
                case QuaberiaObjectType.StaticValue:
                case QuaberiaObjectType.FileValue:
                case QuaberiaObjectType.UriValue:
                    ShowTextEditor();
                    break;

                case QuaberiaObjectType.ListValue:
                    ShowListEditor();
                    break;

                case QuaberiaObjectType.TaskProperty:
                    ShowTaskPropertySelector();
                    break;
            }
        }

        private void ShowDefaultTextEditor(bool isFile, string value)
        {
            // determine the extension to use
            var ext = ".txt";
            // A file keeps its own extension so that its associated program opens it; static text
            // uses .txt.
            if (isFile)
            {
                ext = System.IO.Path.GetExtension(value);
            }

            // retrieves the default editor
            var editor = Quaberia.Core.Helpers.ProcessHelper.FileExtensionInfo(Quaberia.Core.Helpers.ProcessHelper.AssocStr.Executable, ext);

            // Falls back to the .txt association when the file's extension has none; with no
            // editor at all it throws, and ShowTextEditor shows the message.
            if (string.IsNullOrEmpty(editor) && ext != ".txt")
            {
                editor = Quaberia.Core.Helpers.ProcessHelper.FileExtensionInfo(Quaberia.Core.Helpers.ProcessHelper.AssocStr.Executable, ".txt");
            }

            if (string.IsNullOrEmpty(editor))
            {
                throw new Exception("Either there is no default text editor selected on this computer or the default text editor could not be determined");
            }

            // determine the path of the file to be edited
            if (!isFile)
            {
                // Static text is written to a new temp file so that an external program can edit
                // it.
                _editingFilePath = System.IO.Path.GetTempFileName();

                File.WriteAllText(_editingFilePath, value);

                _isTempFile = true;
            }
            else
            {
                _editingFilePath = value;
                _isTempFile = false;
            }

            // start watching the file for chanegs
            _editingFileWatcher = new FileSystemWatcher();
            // The watcher covers only this one file by filtering its directory on the file name;
            // LastWrite and LastAccess both raise Changed, so one save can raise it more than
            // once.
            _editingFileWatcher.Path = System.IO.Path.GetDirectoryName(_editingFilePath);
            _editingFileWatcher.Filter = System.IO.Path.GetFileName(_editingFilePath);
            _editingFileWatcher.NotifyFilter = NotifyFilters.LastWrite | NotifyFilters.LastAccess;
            _editingFileWatcher.Changed += new FileSystemEventHandler(EditingFileWatcher_Changed);
            _editingFileWatcher.EnableRaisingEvents = true;

            // launch the default editor
            _defaultEditorProcess = Process.Start(editor, string.Format("\"{0}\"", _editingFilePath));

            // _isEditing is set only after the watcher is running and the editor has started.
            _isEditing = true;
        }

        private void StopExternalEditorWatch()
        {
            // After one teardown _isEditing is false, so later calls return at once.
            if (_isEditing)
            {
                // stop watching the file
                if (_editingFileWatcher != null)
                {
                    _editingFileWatcher.EnableRaisingEvents = false;
                    _editingFileWatcher.Changed -= new FileSystemEventHandler(EditingFileWatcher_Changed);
                    _editingFileWatcher.Dispose();
                    _editingFileWatcher = null;
                }

                // release the editor process
                if (_defaultEditorProcess != null)
                {
                    // Disposing releases only the Process object; the external editor keeps
                    // running.
                    _defaultEditorProcess.Dispose();
                    _defaultEditorProcess = null;
                }

                // delete the temp file
                if (_isTempFile)
                {
                    // Real files edited in place are never deleted, only temp copies.
                    File.Delete(_editingFilePath);
                }

                _isEditing = false;
                _editingFilePath = string.Empty;
            }
        }

        private void EditingFileWatcher_Changed(object sender, FileSystemEventArgs e)
        {
            // Changed arrives on a thread-pool thread, so the work is passed to the UI thread.
            if (InvokeRequired)
            {
                BeginInvoke(new Action(() => EditingFileWatcher_Changed(sender, e)));
                return;
            }

            // Only temp-file edits are read back; a file value keeps its path, and changes stay in
            // the file itself.
            if (_isTempFile)
            {
                // The reload replaces the whole object with a new StaticValue, so the setter
                // resets the type and copies the new object's own flags into the checkboxes.
                try
                {
                    // This runs on the UI thread, so the controls can be updated here.
                    QuaberiaObject = new QuaberiaObject(QuaberiaObjectType.StaticValue, File.ReadAllText(e.FullPath));
                }
                catch (Exception ex)
                {
                    // A failed read is shown and, when the active workflow has a log, logged as
                    // well; the form keeps its last value.
                    var msg = string.Format("An error occurred while attempting to read the changes made via {0}", _defaultEditorProcess.ProcessName);
                    MessageBox.Show(this, string.Format("{0} : {1}", msg, ex.Message), "Error reading external editor changes", MessageBoxButtons.OK, MessageBoxIcon.Error);

                    if (RunTime.ActiveWorkflow != null && RunTime.ActiveWorkflow.Log != null)
                    {
                        RunTime.ActiveWorkflow.Log.Error(new Exception(msg, ex));
                    }
                }
            }
        }

        private void DefaultEditorProcess_Exited(object sender, EventArgs e)
        {
            try
            {
                StopExternalEditorWatch();
            }
            catch (Exception ex)
            {
                _isEditing = false;

                var msg = string.Format("An error occurred while using the external editor {0}", _defaultEditorProcess.ProcessName);
                MessageBox.Show(this, string.Format("{0} : {1}", msg, ex.Message), "Error in external editor", MessageBoxButtons.OK, MessageBoxIcon.Error);

                if (RunTime.ActiveWorkflow != null && RunTime.ActiveWorkflow.Log != null)
                {
                    RunTime.ActiveWorkflow.Log.Error(new Exception(msg, ex));
                }
            }
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // Stops watching on close so that the temp file is removed and the watcher no longer
            // raises events into the form; any error is ignored so that it cannot stop the close.
            if (_defaultEditorProcess != null && _isEditing)
            {
                try
                {
                    StopExternalEditorWatch();
                }
                catch { }
            }

            base.OnClosing(e);
        }

        /// <summary>
        /// async void: it runs from the click handler and returns to it at its first await, so
        /// every failure after that must be caught inside; the try below covers both editors.
        /// </summary>
        async private void ShowTextEditor()
        {
            if (chkUseEncryption.Checked)
            {
                // Encrypted values need View access; the tuple's Item1 is the grant and Item3 is
                // the message shown on refusal.
                var access = RunTime.CheckUserAccess("Encrypted Data", AccessLevel.View, "view encrypted data");
                if (!access.Item1)
                {
                    MessageBox.Show(this, access.Item3, "Access Denied", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }

            // Only one external editor runs at a time; a process that has exited while still
            // flagged as editing allows a new launch.
            if (_isEditing && _defaultEditorProcess != null && !_defaultEditorProcess.HasExited)
            {
                MessageBox.Show(this, string.Format("There is already a {0} window open.", _defaultEditorProcess.ProcessName), string.Format("{0} already running", _defaultEditorProcess.ProcessName), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Reading the property pulls the current control state into the clone first.
            var quaberiaObject = QuaberiaObject;
            string value;

            try
            {
                if (quaberiaObject.ReadContentsOfFile)
                {
                    // ReadContentsOfFile is switched off only for this lookup, so the value
                    // resolves to the path or text itself rather than the file's contents. It is
                    // switched back on afterwards because quaberiaObject is the same instance the
                    // form hands back.
                    quaberiaObject.ReadContentsOfFile = false;
                    value = QuaberiaObjectHelper.GetObjectValue(quaberiaObject);
                    quaberiaObject.ReadContentsOfFile = true;
                }
                else
                {
                    value = QuaberiaObjectHelper.GetObjectValue(quaberiaObject);
                }
            }
            catch (Exception)
            {
                // A value that cannot be resolved is edited as empty text.
                value = "";
            }

            var useDefaultEditor = Settings.Instance.UseSystemDefaultFileEditor;
            bool isFile;

            try
            {
                // isFile is true whenever the resolved text names an existing file, for any type;
                // for example, static text "C:\notes.txt" that exists is measured and opened as
                // that file.
                isFile = File.Exists(value);
            }
            catch
            {
                isFile = false;
            }

            // The File type requires an existing file; other types fall back to editing the text.
            if ((QuaberiaObjectType)cmbType.SelectedValue == QuaberiaObjectType.FileValue && !isFile)
            {
                MessageBox.Show(this, "You have selected a type of File but the value you have provided does not resolve to a valid file path, please check the value you have provided and try again.", "Invalid file path", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // The size limit applies only to the built-in editor; choosing the default editor in
            // Settings skips it.
            if (!useDefaultEditor)
            {
                // Don't allow the user to edit files larger than a certain size with the built in editor
                long fileSize;
                if (isFile)
                {
                    try
                    {
                        FileInfo fi = new FileInfo(value);
                        fileSize = fi.Length;
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }
                else
                {
                    // Text is measured in characters.
                    fileSize = value.Length;
                }

                // Over the limit, the user may switch to the default editor for this one call or
                // give up; for example, a 30,000,000-byte file exceeds the limit and prompts.
                if (fileSize > MaxTextEditorFileSize)
                {
                    if (MessageBox.Show(this, string.Format("The {0} is too large to open with the built in editor. Do you want to launch your default editor?", isFile ? "file" : "string"),
                        "Edit", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                    {
                        useDefaultEditor = true;
                    }
                    else
                    {
                        return;
                    }
                }
            }

            // editor stays null when the default editor is used or construction fails, and the
            // catch relies on that.
            TEditor editor = null;
            try
            {
                if (!useDefaultEditor)
                {
                    // A new TEditor is made each time through its parameterless constructor;
                    // AdditionalParams and Task are set before SetTextAsync so the editor has them
                    // while loading.
                    editor = new TEditor
                    {
                        AdditionalParams = _editorParams,
                        Task = _task
                    };
                    // The editor receives the current QuaberiaObject, not the resolved value, so it
                    // sees the type and flags as well as the text.
                    await editor.SetTextAsync(QuaberiaObject);
                    // Only OK replaces the form's object with the editor's result, which goes
                    // through the setter and reloads every control.
                    if (editor.ShowDialog(this) == DialogResult.OK)
                    {
                        QuaberiaObject = editor.GetText();
                    }
                }
                else
                {
                    // Returns once the editor starts; changes arrive later through
                    // EditingFileWatcher_Changed.
                    ShowDefaultTextEditor(isFile, value);
                }
            }
            catch (Exception ex)
            {
                // Stop watching editor
                StopExternalEditorWatch();

                // The previously thrown message may need to be shown
                if (editor == null || editor.ShowWarningMessage(ex.Message))
                { 
                    // With an editor present, its ShowWarningMessage decides whether the message
                    // appears, and once it has been shown, SetShowWarningMessage is given the same
                    // message.
                    MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    if (editor != null)
                    {
                        editor.SetShowWarningMessage(ex.Message);
                    }
                }

                // When a custom TEditor failed, the built-in TextEditor is tried once in its
                // place; if TEditor already is TextEditor, or the default editor was in use,
                // nothing more is opened.
                if (!useDefaultEditor && typeof(TEditor) != typeof(Quaberia.Core.UI.TextEditor))
                {
                    TextEditor textEditor = new TextEditor
                    {
                        AdditionalParams = _editorParams,
                        Task = _task
                    };
                    await textEditor.SetTextAsync(QuaberiaObject);
                    if (textEditor.ShowDialog(this) == DialogResult.OK)
                    {
                        QuaberiaObject = textEditor.GetText();
                    }
                }
            }
        }

        private void ShowListEditor()
        {
            // The list form edits a fresh wrapper around _list, and the text is refreshed even on
            // cancel.
            using (var frm = new QuaberiaObjectListForm(new QuaberiaObject(QuaberiaObjectType.ListValue, _list)))
            {
                if (frm.ShowDialog(this) == DialogResult.OK)
                {
                    _list = (List<QuaberiaObject>)frm.List.Value;
                }
            }

            UpdateListText();
        }

        private void UpdateListText()
        {
            // txtValue shows only a count, for example "3 items"; the items themselves live in
            // _list.
            txtValue.Text = string.Format("{0} items", _list.Count);
        }

        private void ShowTaskPropertySelector()
        {
            // The picker gets every task of the active workflow and the current task, and starts
            // at _property.
            using (var frm = new TaskPropertyPickerForm(RunTime.ActiveWorkflow.Tasks, _task))
            {
                frm.SelectedProperty = _property;

                if (frm.ShowDialog(this) == DialogResult.OK)
                {
                    _property = frm.SelectedProperty;
                }
            }

            UpdatePropertyText();
        }

        private void UpdatePropertyText()
        {
            txtValue.Text = _property.ToString();
        }

        private void chkRazorTemplate_CheckedChanged(object sender, EventArgs e)
        {
            // For File with Razor, Edit is disabled; other types leave Edit as the type handler
            // set it.
            if ((QuaberiaObjectType)cmbType.SelectedValue == QuaberiaObjectType.FileValue)
            {
                btnEdit.Enabled = !chkRazorTemplate.Checked;
            }
        }

        private void cmbType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Manage access lets the user change the encryption option. View access only
            // lets them see encrypted text.
            bool encryptionAccessForced = RunTime.UserManager.AreaAccess("Encrypted Data") == AccessLevel.Manage;
            bool encryptionAccessAllowed = encryptionAccessForced || RunTime.UserManager.AreaAccess("Encrypted Data") == AccessLevel.View;

            // Each case sets every control that differs between types, so switching type fully
            // resets the layout; txtValue and cmbVariable share one spot, and only one of them is
            // visible.
            var dataType = (QuaberiaObjectType)cmbType.SelectedValue;
            switch (dataType)
            {
                case QuaberiaObjectType.FileValue:
                    btnBrowse.Enabled = true;
                    btnEdit.Enabled = !chkRazorTemplate.Checked;
                    // Only File, URI and Static show the editor's custom name; the other types
                    // reset to DefaultEditButtonText.
                    btnEdit.Text = _customEditButtonText ?? DefaultEditButtonText;
                    chkReadContentsOfFile.Enabled = true;
                    chkRazorTemplate.Enabled = true;
                    // Only Manage access can toggle encryption; the checked state comes from the
                    // object, or is false when no object is loaded yet.
                    chkUseEncryption.Enabled = encryptionAccessForced;
                    chkUseEncryption.Checked = (bool?)_quaberiaObject?.UseEncryption ?? false;

                    txtValue.Enabled = txtValue.Visible = true;
                    txtValue.ReadOnly = false;
                    txtValue.AutoCompleteMode = AutoCompleteMode.Suggest;
                    txtValue.AutoCompleteSource = AutoCompleteSource.FileSystem;

                    cmbVariable.Visible = false;
                    break;

                case QuaberiaObjectType.UriValue:
                    btnBrowse.Enabled = true;
                    btnEdit.Enabled = true;
                    btnEdit.Text = _customEditButtonText ?? DefaultEditButtonText;
                    chkReadContentsOfFile.Enabled = true;
                    chkRazorTemplate.Enabled = true;
                    // URI, Variable, List, PreviousValue and TaskProperty never carry encryption,
                    // so the box is cleared and locked.
                    chkUseEncryption.Enabled = chkUseEncryption.Checked = false;

                    txtValue.Enabled = txtValue.Visible = true;
                    txtValue.ReadOnly = false;
                    txtValue.AutoCompleteMode = AutoCompleteMode.Suggest;
                    txtValue.AutoCompleteSource = AutoCompleteSource.AllSystemSources;

                    cmbVariable.Visible = false;
                    break;

                case QuaberiaObjectType.StaticValue:
                    btnBrowse.Enabled = false;
                    btnEdit.Enabled = true;
                    btnEdit.Text = _customEditButtonText ?? DefaultEditButtonText;
                    // Static text has no file to read, so that option is cleared.
                    chkReadContentsOfFile.Enabled = chkReadContentsOfFile.Checked = false;
                    chkRazorTemplate.Enabled = true;
                    chkUseEncryption.Enabled = encryptionAccessForced;
                    chkUseEncryption.Checked = (bool?)_quaberiaObject?.UseEncryption ?? false;

                    txtValue.Enabled = txtValue.Visible = true;
                    // Example: an encrypted object seen by a user with no Encrypted Data access
                    // gives true && true, so txtValue goes read-only and shows the placeholder;
                    // View or Manage access gives false and the text stays editable. With no
                    // object yet, the checkbox state is used.
                    var displayEncryption = ((bool?)_quaberiaObject?.UseEncryption ?? chkUseEncryption.Checked) && !encryptionAccessAllowed;
                    txtValue.ReadOnly = displayEncryption;
                    if (displayEncryption)
                    {
                        txtValue.Text = EncryptedDataPlaceholder;
                    }
                    txtValue.AutoCompleteMode = AutoCompleteMode.None;

                    cmbVariable.Visible = false;
                    break;

                case QuaberiaObjectType.VariableValue:
                    btnBrowse.Enabled = false;
                    btnEdit.Enabled = false;
                    btnEdit.Text = DefaultEditButtonText;
                    chkReadContentsOfFile.Enabled = chkReadContentsOfFile.Checked = false;
                    chkRazorTemplate.Enabled = true;
                    chkUseEncryption.Enabled = chkUseEncryption.Checked = false;

                    // Variables are picked from cmbVariable, so txtValue is hidden and disabled.
                    txtValue.Enabled = txtValue.Visible = false;
                    cmbVariable.Enabled = cmbVariable.Visible = true;
                    break;

                case QuaberiaObjectType.ListValue:
                    btnBrowse.Enabled = false;
                    btnEdit.Enabled = true;
                    btnEdit.Text = DefaultEditButtonText;
                    chkReadContentsOfFile.Enabled = chkReadContentsOfFile.Checked = false;
                    chkRazorTemplate.Enabled = true;
                    chkUseEncryption.Enabled = chkUseEncryption.Checked = false;

                    UpdateListText();
                    // A read-only summary; editing goes through ShowListEditor.
                    txtValue.Visible = txtValue.Enabled = txtValue.ReadOnly = true;
                    cmbVariable.Visible = false;
                    break;

                case QuaberiaObjectType.PreviousValue:
                    btnBrowse.Enabled = false;
                    btnEdit.Enabled = false;
                    btnEdit.Text = DefaultEditButtonText;
                    chkReadContentsOfFile.Enabled = chkReadContentsOfFile.Checked = false;
                    chkRazorTemplate.Enabled = chkRazorTemplate.Checked = false;
                    chkUseEncryption.Enabled = chkUseEncryption.Checked = false;

                    // PreviousValue has nothing to enter: txtValue stays visible but disabled, and
                    // every option is off.
                    txtValue.Enabled = false;
                    txtValue.Visible = true;
                    cmbVariable.Visible = false;
                    break;

                case QuaberiaObjectType.TaskProperty:
                    btnBrowse.Enabled = false;
                    btnEdit.Enabled = true;
                    btnEdit.Text = DefaultEditButtonText;
                    chkReadContentsOfFile.Enabled = chkReadContentsOfFile.Checked = false;
                    chkRazorTemplate.Enabled = chkRazorTemplate.Checked = false;
                    chkUseEncryption.Enabled = chkUseEncryption.Checked = false;

                    // Shows the current _property; the setter calls UpdatePropertyText again after
                    // storing the new pointer, because this handler runs before it does.
                    UpdatePropertyText();
                    txtValue.Visible = txtValue.Enabled = txtValue.ReadOnly = true;
                    cmbVariable.Visible = false;
                    break;
            }
        }

        private void QuaberiaObjectForm_DragEnter(object sender, DragEventArgs e)
        {
            // Only file drops are accepted; the Link effect lets them drop, while other data keeps
            // no effect and is refused.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.Link;
            }
        }

        private void QuaberiaObjectForm_DragDrop(object sender, DragEventArgs e)
        {
            // Only the first dropped path is used, stored relative to the working directory like a
            // browsed file.
            var droppedFileOrFolder = (string[])e.Data.GetData(DataFormats.FileDrop);
            if (droppedFileOrFolder.Length > 0)
            {
                var path = droppedFileOrFolder[0];
                var workingDirectory = RunTime.ActiveWorkflow != null ? RunTime.ActiveWorkflow.WorkingDirectory : RunTime.WorkingDirectory;
                txtValue.Text = GetRelativePath(workingDirectory, path);

                // An existing file sets the type combo to value 1 and an existing folder to 2, and
                // if that changes the selection, the type handler reconfigures the controls; a
                // path that is neither leaves the type unchanged.
                if (File.Exists(path))
                {
                    cmbType.SelectedValue = 1;

                    return;
                }
                else if (Directory.Exists(path))
                {
                    cmbType.SelectedValue = 2;

                    return;
                }
            }
        }

        private void QuaberiaObjectForm_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            // Opens the help page with Process.Start.
            Process.Start("https://docs.example/workflow/documentation/" + "47-objects");
        }
        #endregion

        /// <summary>
        /// Non-selectable header rows in cmbVariable; plain variable names are added as strings
        /// instead.
        /// </summary>
        private class ComboBoxItem
        {
            public string Key { get; set; }

            public bool Selectable { get; set; }
            public ComboBoxItem(string key, bool selectable = true)
            {
                Key = key;
                Selectable = selectable;
            }
        }

        /// <summary>
        /// Last selectable index chosen, -1 until then, used to undo a header pick.
        /// </summary>
        int _lastSelectedIndex = -1;
        private void cmbVariable_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBox combo = sender as ComboBox;
            // Picking a header jumps back to the previous choice; setting SelectedIndex raises
            // this handler again on a selectable item or on -1, which is then recorded. For
            // example, choosing the first header with nothing chosen before sets the index back to
            // -1.
            if (combo.SelectedItem is ComboBoxItem && !((ComboBoxItem)combo.SelectedItem).Selectable)
            {
                combo.SelectedIndex = _lastSelectedIndex;
            }
            else
            {
                _lastSelectedIndex = combo.SelectedIndex;
            }
        }

        #region File Encryption
        /// <summary>
        /// Handle users requesting encryption toggling.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkUseEncryption_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Only a File value without Razor is encrypted or decrypted on disk, and this
                // happens at once through SetFileEncryption on a throwaway object built from
                // txtValue, not when OK is pressed. CheckedChanged is also raised by changes made
                // in code, as in the setter and the type handler.
                if ((QuaberiaObjectType)cmbType.SelectedValue == QuaberiaObjectType.FileValue && !chkRazorTemplate.Checked)
                {
                    new QuaberiaObject(QuaberiaObjectType.FileValue, txtValue.Text)
                    {
                        UseEncryption = chkUseEncryption.Checked
                    }.SetFileEncryption();
                }
            }
            catch(Exception ex)
            {
                // The verb follows the state that was just requested.
                var msg = chkUseEncryption.Checked ? "encrypt" : "decrypt";
                MessageBox.Show(this, "Failed to " + msg + " the file: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion
    }
}
