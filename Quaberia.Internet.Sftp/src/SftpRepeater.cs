/*
 * Connects, lists the remote files under the configured directory with the search pattern and
 * optional recursion, then runs the child tasks once for each file. Before each run the workflow's
 * context variables are replaced with that file's name and path details, which child tasks read.
 * Each file's outcome adds to OutCount or ErrorCount, and the loop can end early on a sub-task
 * break or, if BreakOnFailure is set, on a failure. The connection is released in the finally
 * block whatever happens.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

using Quaberia.Core;
using Quaberia.Common;
using Quaberia.Core.Attributes;
using Quaberia.Core.Editors;
using Quaberia.Core.Helpers;
using Quaberia.Core.Exceptions;
using Quaberia.Core.Objects;
using Quaberia.Core.Extensions;
using Quaberia.Core.Serializers;
using Quaberia.Core.Interfaces;

namespace Quaberia.Internet.Sftp
{
    /// <summary>
    /// A task which allows tasks to be executed for each file within a specified location (and possibly sub folders), on an SFTP server.
    /// </summary>
    [Serializable]
    [Task("SFTP Repeater", "Workflow")]
    [HelpLink("sftp/sftp-repeater.html")]
    public class SftpRepeater : BaseSftpList, IRepeater, IContextVariableTask
    {
        /// <summary>
        /// Gets or sets the tasks to run for each file.
        /// </summary>
        /// <value>
        /// The tasks.
        /// </value>
        [Browsable(false)]
        [XmlArrayItem("Task", typeof(TaskSerializer))]
        public List<Task> Tasks { get; set; }

        /// <summary>
        /// Initializes a new instance of the SftpRepeater class.
        /// </summary>
        public SftpRepeater()
        {
            Name = "SFTP Repeater";
            Tasks = new List<Task>();
        }

        /// <exclude />
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            // we need to return a compound zynkobject
            var compound = new QuaberiaObject(QuaberiaObjectType.FileValue);

            try
            {
                if (Connect())
                {
                    var directory = Directory.GetObjectValue();

                    var workingFiles = this.ListFiles(log, directory);
                    // This is only the result for an empty listing; each iteration overwrites it,
                    // so after the loop LastResult holds the last file's outcome.
                    LastResult = ResultCode.SuccessNoData;

                    foreach (var file in workingFiles)
                    {
						// This must run before the child tasks, since they resolve Name, FullName
						// and the others from the current context variables.
						RunTime.ActiveWorkflow.ContextVariables = this.GetContextVariables(file);

						log.Debug($"Processing file: {file.FullName}", LogLevelEnum.Task);

						// Child tasks receive the parent's previous output rather than this task's
						// input argument.
						LastResult = this.Tasks.Run(this.Parent, progress, log, this.Parent.PreviousOutput, this.ChildTasksCanResume());

                        // A break ends the loop and is reported as Success; the file that broke is
                        // counted in neither OutCount nor ErrorCount.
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

                            // When stopping early, LastResult keeps the failing file's result.
                            if (BreakOnFailure)
                                break;
                        }
                    }
                }
                else
                {
                    log.Error("Unable to connect to SFTP server, please check details.");
                    LastResult = ResultCode.Fail;
                }
            }
            catch (Exception exception)
            {
                log.Error(exception);
                LastResult = ResultCode.Fail;
            }
            finally
            {
                Disconnect();
            }

            // do not continue to the next task
            progress.Complete();

            return compound;
        }
		
		private List<Variable> GetContextVariables(SFTPFileInfo file)
		{
			// For "/in/a.txt" this gives Name "a.txt", Extension ".txt", NameWithoutExtension "a"
			// and Directory "/in/". Server comes from the legacy Server property, not from the
			// connection.
			return new List<Variable>
			       	{
			       		new Variable("Name", file.Filename),
			       		new Variable("Extension", file.Extension),
			       		new Variable("NameWithoutExtension", file.NameOnly),
			       		new Variable("Directory", file.Path),
			       		new Variable("Server", (string)Server),
			       		new Variable("FullName", file.FullName)
			       	};
		}

		/// <exclude />
		public IEnumerable<string> GetContextVariableNames()
        {
	        // These names must match those built in GetContextVariables.
	        return new List<string>
	               {
		               "Name",
		               "Extension",
		               "NameWithoutExtension",
		               "Directory",
		               "Server",
		               "FullName"
	               };
        }
    }
}
