/*
 * Splits one XML input into part files with XMLSplitTask. Then, if the split reports success and
 * part files matching the input's name are found in the output folder, it runs a FileRepeater that
 * applies a copy of the configured Tasks to each part. Depending on RetentionOption, a move or
 * delete step is added after the user tasks. LastResult first follows the split and then the
 * repeater. Exceptions from any step are logged and turned into Fail rather than passed to the
 * caller.
 */
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Core.Serializers;
using Quaberia.Core.TypeConverters;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Quaberia.Core.Extensions;
using Quaberia.Documents.XML;
using Quaberia.Core.PropertyValidators;
using Quaberia.Filesystem.Helpers;

namespace Quaberia.Tasks
{
    /// <summary>
    /// Splits one XML file into parts, then runs the child Tasks once per part file through a
    /// FileRepeater, with optional clean-up of each part.
    /// </summary>
    [Serializable]
    [System(@"Files", @"XML and XSLT")]
    [Task(@"XML Split and Repeat", @"Workflow")]
    [HelpLink(@"xml-and-xslt/xml-split-and-repeat.html")]
    public class XmlSplitAndFileRepeater : Task, IRepeater, IContextVariableTask
    {
        [Category("Split Settings")]
        [DisplayName("Input File")]
        [Description("The file containing the XML to process")]
        public QuaberiaObject InputFile
        {
            get;
            set;
        }
        [Category("Split Settings")]
        [DisplayName("Retention Option")]
        [Description("Choose how to handle the XML split files. None, to leave split files in the split folder. Archive, to move split files to the working directory. Delete, to delete split files.")]
        public RetentionOptionEnum RetentionOption
        {
            get;
            set;
        }
        [Category("Split Settings")]
        [DisplayName("Output Folder")]
        [Description(@"Where the XML documents will be saved to.")]
        public QuaberiaObject OutputFolder
        {
            get;
            set;
        }
        [Category("Split Settings")]
        [DisplayName("Record Limit")]
        [Description(@"The maximum number of records per output file.")]
        public int RecordLimit
        {
            get
            {
                return _recordLimit;
            }
            // Values below 1 fall back to 200, so a part always holds at least one record.
            set
            {
                if (value < 1)
                {
                    value = 200;
                }
                _recordLimit = value;
            }
        }
        [Category("Split Settings")]
        [DisplayName("XPath Query")]
        [Description("The XPath query to use for the task.")]
        public QuaberiaObject XPathQuery
        {
            get;
            set;
        }
        [Category("Split Settings")]
        [DisplayName("Output Files Format")]
        [Description("Output Files Format")]
        public XmlSplitOutputFileNameFormatEnum OutputFileNameFormat
        {
            get;
            set;
        }
        /// <summary>
        /// The child tasks run once per part file. They are serialised as "Task" elements through
        /// TaskSerializer and hidden from the property grid.
        /// </summary>
        [XmlArrayItem("Task", typeof(TaskSerializer))]
        [Browsable(false)]
        public List<Task> Tasks { get; set; }
        /// <summary>
        /// The backing field is not serialised; RecordLimit itself carries the value.
        /// </summary>
        [XmlIgnore]
        private int _recordLimit;
        public XmlSplitAndFileRepeater() : base() 
        {
            Name = @"XML Split and Repeat";
            InputFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
            RetentionOption = RetentionOptionEnum.None;
            OutputFolder = new QuaberiaObject(QuaberiaObjectType.UriValue, @"XML Splits");
            // Goes through the property setter, so the backing field gets the same rule as any
            // later assignment.
            RecordLimit = 200;
            Tasks = new List<Task>();
            XPathQuery = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            OutputFileNameFormat = XmlSplitOutputFileNameFormatEnum.Number;
        }
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            try
            {
                // Both are resolved to plain strings once. The folder string drives the split and
                // the part search, while the repeater below receives the OutputFolder object
                // itself.
                string _inputFile = InputFile;
                string _splitOutuptFolder = OutputFolder;
                var _xmlSplitTask = new Quaberia.Documents.XML.XMLSplitTask()
                {
                    InputFile = InputFile,
                    OutputFolder = _splitOutuptFolder,
                    RecordLimit = RecordLimit,
                    XPathQuery = XPathQuery,
                    OutputFileNameFormat = OutputFileNameFormat,
                    DebugLoggingEnabled = DebugLoggingEnabled
                };
                _xmlSplitTask.Run(progress, log, input);
                // The split's result becomes this task's result. When Success() reports false, the
                // repeater is skipped and that code is returned as text at the end.
                LastResult = _xmlSplitTask.LastResult;

                if (LastResult.Success())
                {
                    String _inputFileNameOnly = Path.GetFileNameWithoutExtension(_inputFile);
                    string _inputFileExtension = Path.GetExtension(_inputFile);
                    // Part files are expected to be named after the input plus a suffix, e.g.
                    // "orders.xml" gives the search "orders_*.xml".
                    string _splitFileSearch = String.Format(@"{0}_*{1}", _inputFileNameOnly, _inputFileExtension);
                    // Only the top level of the folder is searched. A missing folder throws here
                    // and ends in the catch as Fail. Leftover files from earlier runs that fit the
                    // pattern are found too.
                    string[] _xmlFiles = Directory.GetFiles(_splitOutuptFolder, _splitFileSearch);

                    // This check only decides whether the repeater runs; the repeater lists the
                    // folder again with the same pattern.
                    if (_xmlFiles != null && _xmlFiles.Count() > 0)
                    {
                        var _tasks = new List<Task>();
                        // The list is copied so that clean-up steps added below do not change the
                        // configured Tasks.
                        _tasks.AddRange(Tasks);
                        // Parent is the runtime's active workflow, not this task's Parent. The
                        // Search format call has no arguments to fill when the name has no braces,
                        // e.g. "orders_*.xml" stays "orders_*.xml". With OnlyModifiedFiles off,
                        // every matching part is processed.
                        var _repeaterTask = new Filesystem.FileRepeater()
                        {
                            InputDirectory = OutputFolder,
                            OnlyModifiedFiles = false,
                            Recursive = false,
                            Parent = Core.RunTime.ActiveWorkflow,
                            Search = String.Format(_splitFileSearch, _inputFileNameOnly, _inputFileExtension),
                            Tasks = _tasks,
                            DebugLoggingEnabled = DebugLoggingEnabled,
                        };

                        // The clean-up step is appended last, so it runs on each part only after
                        // the user tasks have run on it.
                        switch (RetentionOption)
                        {
                            // Archive adds a MoveFile step that takes each part from its full path
                            // to its bare name.
                            case RetentionOptionEnum.Archive:
                                var _moveFileTask = new Filesystem.MoveFile();
                                // Prepends a fixed label to the new task's own Name, so the
                                // generated step can be told apart from user tasks in the log.
                                _moveFileTask.Name = String.Format("(XML Split and Repeat - Retention Option) {0}", _moveFileTask.Name);
                                // Razor expression resolved per file from the repeater's current
                                // context entry; FullName is the part's full path.
                                _moveFileTask.InputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, @"@(Context.Current[""FullName""])");
                                _moveFileTask.InputFile.UseRazorEngine = true;
                                // Only the bare file name is given, so the move goes to a path
                                // relative to the working directory.
                                _moveFileTask.OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, @"@(Context.Current[""Name""])");
                                _moveFileTask.OutputFile.UseRazorEngine = true;
                                _moveFileTask.Parent = Core.RunTime.ActiveWorkflow;
                                _moveFileTask.DebugLoggingEnabled = DebugLoggingEnabled;
                                _repeaterTask.Tasks.Add(_moveFileTask);
                                break;
                            // Delete adds a DeleteFile step for each part's full path.
                            // RetentionOption None matches no case, so no step is added and the
                            // parts stay in the output folder.
                            case RetentionOptionEnum.Delete:
                                var _deleteFileTask = new Filesystem.DeleteFile();
                                _deleteFileTask.Name = String.Format("(XML Split and Repeat - Retention Option) {0}", _deleteFileTask.Name);
                                _deleteFileTask.InputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, @"@(Context.Current[""FullName""])");
                                _deleteFileTask.InputFile.UseRazorEngine = true;
                                _deleteFileTask.Parent = Core.RunTime.ActiveWorkflow;
                                _deleteFileTask.DebugLoggingEnabled = DebugLoggingEnabled;
                                _repeaterTask.Tasks.Add(_deleteFileTask);
                                break;
                        }
                        
                        // The repeater's LastResult replaces the split's, so a failing child run
                        // decides this task's result.
                        var _repeaterTaskResult = _repeaterTask.Run(progress, log, input);
                        LastResult = _repeaterTask.LastResult;

                        // Returns the repeater's result, not the result-code string returned on
                        // the other paths.
                        return _repeaterTaskResult;
                    }
                    else
                    {
                        // The split succeeded but no file fit the "<name>_*<ext>" pattern, so the
                        // configured Tasks never run and the result is SuccessNoData.
                        LastResult = ResultCode.SuccessNoData;
                        log.Debug("There are no XML files to process based on the task settings you have provided.");
                    }
                }
            }
            catch(Exception ex)
            {
                LastResult = ResultCode.Fail;
                // Errors are logged and not rethrown, unlike ListFilesBase. The caller then gets
                // "Fail" as text from the return below.
                log.Error(ex);
            }
            // Reached after an error, an unsuccessful split or no part files. It returns the
            // result code's name, e.g. "SuccessNoData".
            return (QuaberiaObject)LastResult.ToString();
        }

        /// <summary>
        /// Child tasks see the context variable names that FileHelper reports; this task adds none
        /// of its own.
        /// </summary>
        public IEnumerable<string> GetContextVariableNames()
        {
            return FileHelper.GetContextVariableNames();
        }
    }
}
