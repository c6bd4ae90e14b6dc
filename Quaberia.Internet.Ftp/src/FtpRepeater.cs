using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Core.Serializers;
using Quaberia.Internet.Ftp.Objects;

namespace Quaberia.Internet.Ftp
{
    /// <summary>
    /// The FTP Repeater task can be used to get a list of files in a directory. It will attempt to execute a set of tasks for each 
    /// file found in the listing.
    /// </summary>
    [Serializable]
    [Task("FTP Repeater", "Workflow")]
    [HelpLink("ftp/ftp-repeater.html")]
    public class FtpRepeater : BaseFtpList, IRepeater, IContextVariableTask
    {
        #region Public Properties

        [Browsable(false)]
        [XmlArrayItem("Task", Type = typeof(TaskSerializer))]
        public List<Task> Tasks { get; set; }
        #endregion

        /// <summary>
        /// Assign default values.
        /// </summary>
        public FtpRepeater()
        {
            Name = "FTP Repeater";

            Tasks = new List<Task>();
        }

        /// <summary>
        /// Execute the task.
        /// </summary>
        /// <param name="progress"></param>
        /// <param name="log"></param>
        protected override QuaberiaObject RunFtpInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);

            var output = new QuaberiaObject(QuaberiaObjectType.FileValue);

            try
            {
                // get the file listing
                var files = ListFiles(log, QuaberiaObjectHelper.GetObjectValue(Directory, false, true, false));

                // Starts as Skipped so an empty listing finishes without a success or failure
                // result.
                LastResult = ResultCode.SuccessNoData;

                InCount = files.Count;

                foreach (var file in files)
                {
                    // The context variables are replaced for each file, so sub-tasks only ever see
                    // the values of the file being processed.
                    Quaberia.Core.RunTime.ActiveWorkflow.ContextVariables = GetContextVariables(file);

                    log.Debug($"Processing file: {file.FullName}", LogLevelEnum.Task);

                    // Every pass gets the workflow's previous output, not the output of the prior
                    // pass.
                    LastResult = Tasks.Run(Parent, progress, log, Parent.PreviousOutput, ChildTasksCanResume());

                    // StopRepeater is a sub-task's request to end the loop early; it is turned
                    // into Success so the repeater itself does not report a failure.
                    if (LastResult == ResultCode.Break)
                    {
                        log.Debug("Stop repeater called explicitly by a sub-task.", LogLevelEnum.Task);

                        LastResult = ResultCode.Success;

                        break;
                    }

                    if (LastResult.Success())
                        OutCount++;
                    else
                    {
                        ErrorCount++;
                        // Without BreakOnFailure the loop keeps going, and the final LastResult is
                        // the result of the last file processed.
                        if (BreakOnFailure)
                            break;
                    }
                }

                Disconnect();
            }
            catch (Exception ex)
            {
                ProcessException(ex, log);
            }

            progress.Complete();

            return output;
        }

        /// <summary>
        /// Return a list of variable object that can be used to populate the search and replace context variables list.
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        private List<Variable> GetContextVariables(FTPFileInfo file)
        {
            // Names here must match those returned by GetContextVariableNames.
            List<Variable> vars = new()
            {
                new Variable("Name", file.Filename),
                new Variable("Extension", file.Extension),
                new Variable("NameWithoutExtension", file.NameOnly),
                new Variable("Directory", file.Path),
                new Variable("Server", (string)_connection.Server),
                new Variable("FullName", file.FullName)
            };

            return vars;
        }

        public IEnumerable<string> GetContextVariableNames()
        {
            return new List<string>() { "Name", "Extension", "NameWithoutExtension", "Directory", "Server", "FullName" };
        }
    }
}
