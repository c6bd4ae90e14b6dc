using Microsoft.Win32.TaskScheduler;
using System;
using System.Data.Entity.Design.PluralizationServices;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;

namespace Quaberia.Core
{
    #region Namespace: Quaberia.Core.Helpers
    namespace Helpers
    {
        using Task = Microsoft.Win32.TaskScheduler.Task;

        public static class ScheduleHelper
        {
            public static string GetSchedulePath(string workflowPath)
            {
                string workflowSubPath = null;

                if (Path.GetExtension(workflowPath) == ".wkf")
                {
                    // The path must lie under the workflow directory; the extra character skips
                    // the separator, so "C:\Wf\Sales\Daily.wkf" with directory "C:\Wf" gives
                    // "Sales\Daily.wkf".
                    workflowSubPath = workflowPath.Substring(RunTime.WorkflowDirectory.Length + 1);
                }
                else if (Path.GetExtension(workflowPath) == ".zdb")
                {
                    workflowSubPath = workflowPath.Substring(RunTime.DashboardDirectory.Length + 1);
                }
                else
                {
                    // Any other extension is rejected before a substring is taken, because no base
                    // directory is known for it.
                    throw new Exception("Unable to determine the scheduled task path for the '" + Path.GetFileName(workflowPath) + "' file. Expected a '.wkf' or '.zdb' file.");
                }

                // The extension is dropped, so "Sales\Daily.wkf" maps to task
                // "Quaberia\Sales\Daily"; a ".wkf" and a ".zdb" with the same relative name map to
                // the same task.
                return Path.Combine("Quaberia", Path.ChangeExtension(workflowSubPath, null));
            }

            /// <summary>
            /// Returns false without changes when no task exists for the old file; throws if either
            /// path has an unsupported extension.
            /// </summary>
            public static bool MoveSchedule(string oldWkf, string newWkf)
            {
                bool renamed = false;
                string oldPath = GetSchedulePath(oldWkf);
                string newPath = GetSchedulePath(newWkf);

                using(TaskService ts = new TaskService())
                {
                    Task oldTask = ts.GetTask(oldPath);

                    if(oldTask != null)
                    {
                        // The action is rebuilt so the moved task starts the renamed file rather
                        // than the old path.
                        oldTask.Definition.Actions.Clear();
                        oldTask.Definition.Actions.Add(GetStartWorkflowAction(newWkf));

                        TaskFolder folder = ts.RootFolder;
                        // The new task is registered before the old one is deleted, so a failed
                        // registration leaves the original schedule in place.
                        folder.RegisterTask(newPath, oldTask.Definition.XmlText);
                        folder.DeleteTask(oldPath, true);

                        renamed = true;
                    }
                }

                return renamed;
            }

            /// <summary>
            /// Recursively iterates through the tasks hierachy
            /// within the specified path, renames the task paths
            /// and then removes the old ones.
            /// </summary>
            /// <returns>Returns 'true' if the folder was found and its tasks relocated; otherwise 'false'.</returns>
            public static bool RenameFolder(string oldPath, string newPath)
            {
                bool renamed = false;

                using (TaskService ts = new TaskService())
                {
                    TaskFolder oldFolder = null;

                    try
                    {
                        // A missing folder throws FileNotFoundException, which is treated as
                        // "nothing to move" and gives a false result.
                        oldFolder = ts.GetFolder(oldPath);
                    }
                    catch (FileNotFoundException) { }

                    if (oldFolder != null)
                    {
                        // Move all tasks in this folder
                        foreach (Task oldTask in oldFolder.Tasks)
                        {
                            TaskFolder folder = ts.RootFolder;
                            // The action is rebuilt, as MoveSchedule does, so the task starts its
                            // file in the new folder: the file keeps its name and its library
                            // directory (by its extension).
                            string oldWkf = ((ExecAction)oldTask.Definition.Actions[0]).Arguments.Split('"')[3];
                            oldTask.Definition.Actions.Clear();
                            oldTask.Definition.Actions.Add(GetStartWorkflowAction(Path.Combine(Path.GetExtension(oldWkf) == ".zdb" ? RunTime.DashboardDirectory : RunTime.WorkflowDirectory, newPath.Substring("Quaberia".Length + 1), Path.GetFileName(oldWkf))));
                            // Each task is re-registered under the new folder path, keeping its name.
                            folder.RegisterTask(Path.Combine(newPath, oldTask.Name), oldTask.Definition.XmlText);
                            oldFolder.DeleteTask(oldTask.Name, true);
                        }

                        // Move all sub-folders in this folder
                        foreach (TaskFolder subFolder in oldFolder.SubFolders)
                        {
                            // Sub-folders are handled depth first, so a folder is emptied before
                            // its deletion is attempted.
                            RenameFolder(Path.Combine(oldPath, subFolder.Name), Path.Combine(newPath, subFolder.Name));

                            // A failed folder deletion is ignored; the tasks have already been
                            // moved.
                            try
                            {
                                // Delete the empty folder
                                oldFolder.DeleteFolder(subFolder.Name, true);
                            }
                            catch (Exception) { }
                        }

                        // Deleting the top folder through its parent also fails quietly, for
                        // example when the old path is the root folder.
                        try
                        {
                            // Delete the empty folder
                            oldFolder.Parent.DeleteFolder(oldFolder.Name, true);
                        }
                        catch (Exception) { }

                        renamed = true;
                    }
                }

                return renamed;
            }

            public static ExecAction GetStartWorkflowAction(string workflowPath)
            {
                // The task reruns the current executable with the "/r" switch and the quoted
                // workflow path, so paths containing spaces stay one argument.
                return new ExecAction(Assembly.GetEntryAssembly().Location, string.Format("\"/r\" \"{0}\"", workflowPath));
            }
        }
    }
    #endregion Namespace: Quaberia.Core.Helpers
}
