using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Core.PropertyValidators;
using Quaberia.Core.Serializers;
using Quaberia.Filesystem.Helpers;

namespace Quaberia.Filesystem
{
    /// <summary>
    /// Runs the child tasks once for each file of a folder that matches the search pattern. The
    /// file's properties (FullName, Name, Length...) are the context variables of each run.
    /// </summary>
    [Serializable, System("Files", Consts.FileLibrary), Task(Consts.Task.FileRepeater, "Workflow"), HelpLink(Consts.Help.FileRepeater)]
    public class FileRepeater : Core.Task, IRepeater, IContextVariableTask
    {
        [DisplayName(Consts.Setting.InputDirectory), Description(Consts.Setting.InputDirectoryDescription), Category(Consts.Category.Settings), RequiredFieldValidator, DirectoryValidator(false)]
        public QuaberiaObject InputDirectory { get; set; }

        [DisplayName(Consts.Setting.SearchPattern), Description(Consts.Setting.SearchPatternDescription), Category(Consts.Category.Settings)]
        public QuaberiaObject Search { get; set; }

        [DisplayName(Consts.Setting.Recursive), Description(Consts.Setting.RecursiveDescription), Category(Consts.Category.Settings)]
        public bool Recursive { get; set; }

        [DisplayName(Consts.Setting.OnlyModifiedFiles), Description(Consts.Setting.OnlyModifiedFilesDescription), Category(Consts.Category.Settings)]
        public bool OnlyModifiedFiles { get; set; }

        [Browsable(false)]
        [XmlArrayItem("Task", typeof(TaskSerializer))]
        public List<Core.Task> Tasks { get; set; }

        public FileRepeater()
        {
            Name = Consts.Task.FileRepeater;
            InputDirectory = new QuaberiaObject(QuaberiaObjectType.UriValue);
            Search = new QuaberiaObject(QuaberiaObjectType.StaticValue, "*.*");
            Recursive = false;
            OnlyModifiedFiles = false;
            Tasks = new List<Core.Task>();
        }

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);
            var result = new QuaberiaObject();
            LastResult = ResultCode.Unknown;
            try
            {
                // The files are listed once, before the child tasks run, so files they write into
                // the folder are not repeated over.
                var files = FileHelper.GetFileList(log, InputDirectory, Search, Recursive).Select(f => new FileInfo(f));
                if (OnlyModifiedFiles)
                {
                    files = files.Where(f => f.LastWriteTime > LastRan);
                }
                var fileList = files.OrderBy(f => f.FullName).ToList();
                InCount = fileList.Count;
                if (fileList.Count > 0)
                {
                    int i = 0;
                    foreach (FileInfo file in fileList)
                    {
                        if (progress.Cancelled)
                        {
                            log.Debug("Task cancelled.");
                            LastResult = ResultCode.Cancelled;
                            break;
                        }

                        RunTime.ActiveWorkflow.ContextVariables = FileHelper.GetContextVariables(file);
                        LastResult = Tasks.Run(Parent, progress, log, input, ChildTasksCanResume());

                        if (LastResult == ResultCode.Break)
                        {
                            log.Debug("Stop repeater called explicitly by a sub-task.");
                            LastResult = ResultCode.Success;
                            break;
                        }

                        if (LastResult.Success())
                            OutCount++;
                        else
                        {
                            ErrorCount++;
                            if (BreakOnFailure)
                                break;
                        }
                        progress.Update(Convert.ToInt32(++i * 100f / fileList.Count));
                    }
                }
                else
                {
                    log.Debug("There are no files to process matching the search pattern in the folder you have specified.");
                    LastResult = ResultCode.SuccessNoData;
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
                LastResult = ResultCode.Fail;
            }
            RunTime.ActiveWorkflow.ContextVariables = new List<Variable>();
            progress.Complete();
            return result;
        }

        public IEnumerable<string> GetContextVariableNames()
        {
            return FileHelper.GetContextVariableNames();
        }
    }
}
