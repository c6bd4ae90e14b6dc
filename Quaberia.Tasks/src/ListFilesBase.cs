/*
 * Provides a template for tasks that list files in a folder and then act on them. RunInternal
 * copies Search into _workingSearch and calls the Initialise hook so subclasses can adjust it. It
 * then runs a ListFiles task with Folder, Recursive and that pattern, and stores the count in
 * InCount. Next it calls ProcessFiles with the list, or the ProcessNoFiles hook when nothing
 * matched. Subclasses must implement ProcessFiles and may override the two hooks; _workingSearch
 * is the state they share with this class.
 */
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;
using Quaberia.Core.PropertyValidators;
using Quaberia.Core.Extensions;

namespace Quaberia.Tasks
{
    public abstract class ListFilesBase : Task
    {
        /// <summary>
        /// The pattern for the current run, reset from Search at the start of each run and before
        /// Initialise is called.
        /// </summary>
        protected string _workingSearch;

        [Category("List Files Settings")]
        [DisplayName("Folder")]
        [Description(@"The folder you want to list.")]
        [RequiredFieldValidator]
        [DirectoryValidator(false)]
        public QuaberiaObject Folder
        {
            get;
            set;
        }
        [Category("List Files Settings")]
        [DisplayName("Recursive")]
        [Description(@"If the search should recurse into sub folders.")]
        public bool Recursive
        {
            get;
            set;
        }
        [Category("List Files Settings")]
        [DisplayName("Search Pattern")]
        [Description(@"The search to use when listing files e.g. *.xml for only XML files.  Defaults to *.* (all files).")]
        public QuaberiaObject Search
        {
            get;
            set;
        }
        public ListFilesBase() : base() 
        {
            // Defaults to the current folder, not recursive, matching every file.
            Folder = new QuaberiaObject(QuaberiaObjectType.UriValue, @".");
            Recursive = false;
            Search = new QuaberiaObject(QuaberiaObjectType.StaticValue, @"*.*");
        }

        /// <summary>
        /// Called after _workingSearch is set and before the listing runs, so an override can
        /// rewrite the pattern.
        /// </summary>
        protected virtual void Initialise()
        {
            //Optional...
        }
        /// <summary>
        /// Called when the listing returns no files. LastResult is set to SuccessNoData after this
        /// returns, replacing anything an override set.
        /// </summary>
        protected virtual void ProcessNoFiles(IProgress progress, ILog log, QuaberiaObject input)
        {
            //Optional...
        }
        protected abstract void ProcessFiles(List<string> fileList, IProgress progress, ILog log, QuaberiaObject input);

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            try
            {
                // Set first so the hooks start from Success; only the no-files branch and the
                // catch change it.
                LastResult = ResultCode.Success;

                // set working values
                _workingSearch = Search;

                // A null or empty Search becomes "*", since appending to a null string yields just
                // "*".
                if (string.IsNullOrEmpty(_workingSearch))
                {
                    _workingSearch += "*";
                }

                Initialise();

                // get the file list
                List<string> _fileList = new List<string>();
                var _listFilesTask = new Quaberia.Filesystem.ListFiles();
                _listFilesTask.Folder = Folder;
                _listFilesTask.Recursive = Recursive;
                _listFilesTask.Search = _workingSearch;
                _listFilesTask.Parent = this.Parent;
                _listFilesTask.DebugLoggingEnabled = this.DebugLoggingEnabled;
                log.Debug(@"Running list files task...");
                _fileList = (List<string>)_listFilesTask.Run(progress, log, input);
                // InCount decides the branch below and is the divisor for subclasses' progress
                // percentage.
                InCount = _fileList.Count;

                // Zero matches is not an error: ProcessNoFiles runs and the result becomes SuccessNoData
                // instead of Success.
                if (InCount > 0)
                {
                    ProcessFiles(_fileList, progress, log, input);
                }
                else
                {
                    log.Debug(@"There are no files to process matching the search pattern in the folder you have specified.");
                    ProcessNoFiles(progress, log, input);
                    LastResult = ResultCode.SuccessNoData;
                }
            }
            catch (System.Exception ex)
            {
                LastResult = ResultCode.Fail;
                // Marks the task as failed, then passes the exception on to the caller.
                throw ex;
            }
            // Returns the result code's name as the task output, for example "SuccessNoData".
            return (QuaberiaObject)LastResult.ToString();
        }
    }
}
