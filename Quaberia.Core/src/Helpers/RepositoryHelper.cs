/*
 * Copies workflow files, their data folders and XSLT files from the application's working folders
 * into a local Git repository through LibGit2Sharp, and records each resulting commit. Each public
 * method maps a working path to its repository path by replacing a RunTime directory string. It
 * then copies, moves or deletes files there, stages everything with the "*" pathspec and commits
 * with a message ending in the local time as dd/MM/yyyy HH:mm:ss. Initialise runs before anything
 * under the repository folder is changed, opening the repository and creating it when its
 * directory is missing. After each commit, the same local time is passed with the commit to the
 * shared commit service. A LibGit2Sharp error whose message contains "nothing to commit" is not
 * treated as an error: it is ignored, or in FullCommit it is logged without the Error prefix.
 */
using LibGit2Sharp;
using System;
using System.IO;
using System.Linq;
using System.Security.Principal;
using System.Windows.Forms;
using System.Xml;
using Quaberia.Core.Commits;
using Quaberia.Core.Serializers;

namespace Quaberia.Core.Helpers
{
    public static class RepositoryHelper
    {
        /// <summary>
        /// One commit service instance is shared by every method. Each commit is handed to it with
        /// the local time that also appears in the commit message, and WorkflowCommit also passes
        /// the workflow Id.
        /// </summary>
        private static CommitService _commitService = new CommitService();

        /// <summary>
        /// Deletes a workflow's copy from RunTime.RepositoryMyWorkflowsDirectory and commits the
        /// deletion. The argument is a path under RunTime.WorkflowDirectory, and nothing happens
        /// when the repository copy does not exist.
        /// </summary>
        public static void DeleteWorkflowCommit(string quaberiaWkfFile)
        {
            try
            {
                // String.Replace swaps every occurrence of the workflow directory text, not only
                // the leading one, so the path should contain it exactly once, as its prefix.
                FileInfo oldFile = new FileInfo(quaberiaWkfFile.Replace(RunTime.WorkflowDirectory, RunTime.RepositoryMyWorkflowsDirectory));

                if (oldFile.Exists)
                {
                    string oldFileName = Path.GetFileNameWithoutExtension(oldFile.Name);

                    // The repository copy is read before it is deleted because the workflow Id for
                    // the commit message is only available from the file contents.
                    Workflow workflow = SerializeHelper.Deserialize<Workflow>(oldFile.FullName);
                    string oldWorkflowId = workflow.Id;

                    var repository = RepositoryHelper.Initialise();

                    // Delete the workflow
                    File.Delete(oldFile.FullName);

                    // Commit change.
                    DateTime dateTime = DateTime.Now;
                    // Staging "*" picks up this deletion together with any other pending change in
                    // the repository folder, so the commit can contain more than this one
                    // workflow.
                    Commands.Stage(repository, "*");
                    // Author and committer are the same signature, named after the current Windows
                    // account.
                    var signature = new Signature(WindowsIdentity.GetCurrent().Name, "projects@company.example", DateTimeOffset.Now);
                    // Example: for Orders.wkf with Id 7 the message reads "Deleted Orders (7)
                    // workflow " followed by the timestamp.
                    Commit commit = repository.Commit("Deleted " + Path.GetFileNameWithoutExtension(oldFileName) + " (" + oldWorkflowId + ") workflow " + dateTime.ToString("dd/MM/yyyy HH:mm:ss"), signature, signature);
                    _commitService.SaveCommit(commit, dateTime);
                }
            }
            catch (LibGit2SharpException libGit2SharpException)
            {
                // When the deletion leaves nothing to commit, the library exception is swallowed
                // and the user sees no message.
                if (!libGit2SharpException.Message.Contains("nothing to commit"))
                {
                    MessageBox.Show("Error: " + libGit2SharpException.Message);
                }
            }
            catch (Exception exception)
            {
                // Any other failure, such as an unreadable workflow file or a file in use, is
                // shown in a message box and the method returns normally.
                MessageBox.Show("Error: " + exception.Message);
            }
        }

        /// <summary>
        /// Deletes the repository copy of a workflow folder recursively and commits. The argument
        /// is a path under RunTime.WorkflowDirectory, and a missing repository copy means nothing
        /// is done.
        /// </summary>
        public static void DeleteWorkflowFolderCommit(string quaberiaWkfFolder)
        {
            try
            {
                DirectoryInfo oldDirectory = new DirectoryInfo(quaberiaWkfFolder.Replace(RunTime.WorkflowDirectory, RunTime.RepositoryMyWorkflowsDirectory));

                if (oldDirectory.Exists)
                {
                    var repository = RepositoryHelper.Initialise();

                    // Delete the folder
                    Directory.Delete(oldDirectory.FullName, true);

                    // Commit change.
                    DateTime dateTime = DateTime.Now;
                    Commands.Stage(repository, "*");
                    var signature = new Signature(WindowsIdentity.GetCurrent().Name, "projects@company.example", DateTimeOffset.Now);
                    // The message uses the folder's last path segment, e.g. a folder Sales gives
                    // "Deleted Sales workflow folder " plus the timestamp.
                    Commit commit = repository.Commit("Deleted " + oldDirectory.Name + " workflow folder " + dateTime.ToString("dd/MM/yyyy HH:mm:ss"), signature, signature);
                    _commitService.SaveCommit(commit, dateTime);
                }
            }
            catch (LibGit2SharpException libGit2SharpException)
            {
                if (!libGit2SharpException.Message.Contains("nothing to commit"))
                {
                    MessageBox.Show("Error: " + libGit2SharpException.Message);
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show("Error: " + exception.Message);
            }
        }

        /// <summary>
        /// Rebuilds the repository contents from the working folders in four passes and commits
        /// once. First, repository directories with no working counterpart are deleted, then
        /// repository files with none. Next, every .xslt under RunTime.DataDirectory is copied
        /// over, overwriting, and then every .wkf under RunTime.WorkflowDirectory. Progress goes to
        /// commitLog, commitLabel and commitProgress as the passes run. A summary string is
        /// returned on every path, including failure.
        /// </summary>
        public static string FullCommit(bool initial, ref ListBox commitLog, ref Label commitLabel, ref ProgressBar commitProgress)
        {
            // Set before the try so the catch blocks can start their result with Initial or Full.
            string message = initial ? "Initial" : "Full";

            try
            {
                // files counts every copy attempt in both copy passes, and successful plus errors
                // split that total; the deletion passes add nothing to these counters.
                int files = 0;
                int successful = 0;
                int errors = 0;

                // Per-pass counter that drives the progress bar; it is reset to 0 before each
                // pass.
                int totalFileCount = 0;

                var repository = RepositoryHelper.Initialise();

                string repoMessage = initial ? "Created" : "Found";

                commitLog.Items.Add(repoMessage + " repoistory at " + RunTime.RepositoryDirectory + "...");

                commitLabel.Text = "Checking for manually deleted folders...";
                // The work runs synchronously on the UI thread, so DoEvents lets the label and log
                // repaint between passes.
                Application.DoEvents();

                // Check for manually deleted folders and delete in the repository
                commitLog.SelectedIndex = commitLog.Items.Add("Starting to check for manually deleted folders...");

                // The list is taken once, before any deletion. Any path containing .git anywhere
                // is skipped, which keeps the Git metadata folder out of the comparison.
                string[] repoDirectoryDirectories = Directory.GetDirectories(RunTime.RepositoryDirectory, "*", SearchOption.AllDirectories).Where(d => !d.Contains(".git")).ToArray();
                int repoDirectoryDirectoryCount = repoDirectoryDirectories.Count();

                foreach (var deletedDirectoryDirectory in repoDirectoryDirectories)
                {
                    try
                    {
                        // A repository directory with no counterpart under the working directory
                        // is treated as manually deleted there and is removed from the
                        // repository.
                        var dirInfo = new DirectoryInfo(deletedDirectoryDirectory.Replace(RunTime.RepositoryDirectory, RunTime.WorkingDirectory));
                        if (!dirInfo.Exists)
                        {
                            // A nested directory may already be gone because its parent was
                            // deleted recursively earlier in this loop; this check skips it
                            // instead of failing.
                            if (Directory.Exists(deletedDirectoryDirectory))
                            {
                                commitLog.SelectedIndex = commitLog.Items.Add("Deleting " + deletedDirectoryDirectory + "...");

                                // Delete the directory
                                Directory.Delete(deletedDirectoryDirectory, true);

                                commitLog.SelectedIndex = commitLog.Items.Add("Successfully deleted " + deletedDirectoryDirectory + "...");
                            }
                        }
                    }
                    catch (Exception exception)
                    {
                        commitLog.SelectedIndex = commitLog.Items.Add("Failed to delete " + deletedDirectoryDirectory + ": " + exception.Message);
                    }
                    finally
                    {
                        // Progress is advanced in finally so that entries that fail still move the
                        // bar.
                        totalFileCount++;

                        // Example: 3 of 8 entries done gives 37.5, which the uint cast truncates
                        // to 37. The loop body only runs when the count is at least 1, so the
                        // division never sees zero.
                        var pc = ((float)totalFileCount / (float)repoDirectoryDirectoryCount) * 100;
                        uint value = (uint)pc;
                        commitProgress.Value = (int)value;
                    }
                }

                // Check for manually deleted files and delete in the repository
                commitProgress.Value = 0;
                totalFileCount = 0;
                commitLabel.Text = "Checking for manually deleted files...";
                Application.DoEvents();

                commitLog.SelectedIndex = commitLog.Items.Add("Starting to check for manually deleted files...");

                // Files are listed after the directory pass, so files inside directories deleted
                // above are no longer included.
                string[] repoDirectoryFiles = Directory.GetFiles(RunTime.RepositoryDirectory, "*", SearchOption.AllDirectories).Where(f => !f.Contains(".git")).ToArray();
                int repoDirectoryFileCount = repoDirectoryFiles.Count();

                foreach (var deletedDirectoryFile in repoDirectoryFiles)
                {
                    try
                    {
                        var fileInfo = new FileInfo(deletedDirectoryFile.Replace(RunTime.RepositoryDirectory, RunTime.WorkingDirectory));
                        // Same rule as for directories: a repository file with no file at the
                        // matching working path is deleted.
                        if (!fileInfo.Exists)
                        {
                            if (File.Exists(deletedDirectoryFile))
                            {
                                commitLog.SelectedIndex = commitLog.Items.Add("Deleting " + deletedDirectoryFile + "...");

                                // Delete the file
                                File.Delete(deletedDirectoryFile);

                                commitLog.SelectedIndex = commitLog.Items.Add("Successfully deleted " + deletedDirectoryFile + "...");
                            }
                        }
                    }
                    catch (Exception exception)
                    {
                        commitLog.SelectedIndex = commitLog.Items.Add("Failed to delete " + deletedDirectoryFile + ": " + exception.Message);
                    }
                    finally
                    {
                        totalFileCount++;

                        var pc = ((float)totalFileCount / (float)repoDirectoryFileCount) * 100;
                        uint value = (uint)pc;
                        commitProgress.Value = (int)value;
                    }
                }

                commitProgress.Value = 0;
                totalFileCount = 0;
                commitLabel.Text = "Committing auto mapper and xslt files...";
                Application.DoEvents();

                commitLog.SelectedIndex = commitLog.Items.Add("Starting auto mapper and xslt files...");

                // Every .xslt under the data folder, at any depth, goes to the same relative place
                // under RunTime.RepositoryDataDirectory.
                string[] xsltFiles = Directory.GetFiles(RunTime.DataDirectory, "*.xslt", SearchOption.AllDirectories);
                int xsltFileCount = xsltFiles.Count();

                foreach (string xsltFile in xsltFiles)
                {
                    try
                    {
                        // Missing target folders are created first because File.Copy does not
                        // create them; overwrite is true so changed files replace their older
                        // copies.
                        var fileInfo = new FileInfo(xsltFile.Replace(RunTime.DataDirectory, RunTime.RepositoryDataDirectory));
                        if (!Directory.Exists(fileInfo.DirectoryName))
                        {
                            Directory.CreateDirectory(fileInfo.DirectoryName);
                        }

                        commitLog.SelectedIndex = commitLog.Items.Add("Copying " + xsltFile + " to " + fileInfo.FullName + "...");
                        File.Copy(xsltFile, fileInfo.FullName, true);
                        commitLog.SelectedIndex = commitLog.Items.Add("Successfully copied " + xsltFile + " to " + fileInfo.FullName + "...");
                        successful++;
                    }
                    catch (Exception exception)
                    {
                        commitLog.SelectedIndex = commitLog.Items.Add("Failed to copy " + xsltFile + ": " + exception.Message);
                        errors++;
                    }
                    finally
                    {
                        files++;
                        totalFileCount++;

                        var pc = ((float)totalFileCount / (float)xsltFileCount) * 100;
                        uint value = (uint)pc;
                        commitProgress.Value = (int)value;
                    }
                }

                // totalFileCount is the number of files attempted in this pass, whether or not
                // they were copied.
                commitLog.SelectedIndex = commitLog.Items.Add(string.Format("Finished {0} auto mapper and xslt files.", totalFileCount));

                commitProgress.Value = 0;
                totalFileCount = 0;
                commitLabel.Text = "Committing workflow files...";
                Application.DoEvents();

                commitLog.SelectedIndex = commitLog.Items.Add("Starting workflow files...");

                // Workflow files go under RunTime.RepositoryMyWorkflowsDirectory, the same place
                // the delete and rename methods look.
                string[] wkfFiles = Directory.GetFiles(RunTime.WorkflowDirectory, "*.wkf", SearchOption.AllDirectories);
                int wkfFileCount = wkfFiles.Count();

                foreach (string wfkFile in wkfFiles)
                {
                    try
                    {
                        var fileInfo = new FileInfo(wfkFile.Replace(RunTime.WorkflowDirectory, RunTime.RepositoryMyWorkflowsDirectory));
                        if (!Directory.Exists(fileInfo.DirectoryName))
                        {
                            Directory.CreateDirectory(fileInfo.DirectoryName);
                        }

                        commitLog.SelectedIndex = commitLog.Items.Add("Copying " + wfkFile + " to " + fileInfo.FullName + "...");
                        File.Copy(wfkFile, fileInfo.FullName, true);
                        commitLog.SelectedIndex = commitLog.Items.Add("Successfully copied " + wfkFile + " to " + fileInfo.FullName + "...");
                        successful++;
                    }
                    catch (Exception exception)
                    {
                        commitLog.SelectedIndex = commitLog.Items.Add("Failed to copy " + wfkFile + ": " + exception.Message);
                        errors++;
                    }
                    finally
                    {
                        files++;
                        totalFileCount++;

                        var pc = ((float)totalFileCount / (float)wkfFileCount) * 100;
                        uint value = (uint)pc;
                        commitProgress.Value = (int)value;
                    }
                }

                commitLog.SelectedIndex = commitLog.Items.Add(string.Format("Finished {0} workflow files.", totalFileCount));

                commitLog.SelectedIndex = commitLog.Items.Add("Started staging all files and folders to the repository...");
                // One stage of "*" covers the deletions and copies of all four passes.
                Commands.Stage(repository, "*");
                commitLog.SelectedIndex = commitLog.Items.Add("Finished staging all files and folders to the repository");

                // Commit all changes.
                var dateTime = DateTime.Now;
                message = initial ? "Initial" : "Full";

                commitLog.SelectedIndex = commitLog.Items.Add("Started comitting all files and folders to the repository...");
                var signature = new Signature(WindowsIdentity.GetCurrent().Name, "projects@company.example", DateTimeOffset.Now);
                // Example: a non-initial run commits with the message "Full commit " followed by
                // the timestamp.
                var commit = repository.Commit(message + " commit " + dateTime.ToString("dd/MM/yyyy HH:mm:ss"), signature, signature);
                commitLog.SelectedIndex = commitLog.Items.Add("Finished committing all files and folders to the repository.");

                _commitService.SaveCommit(commit, dateTime);

                // Example: 5 copy attempts with one failure give "Full commit complete. 5 files
                // transferred to the repository. 4 successful. 1 errors."
                var statusMessage = string.Format("{0} commit complete. {1} files transferred to the repository. {2} successful. {3} errors.", message, files, successful, errors);

                // Only a non-initial commit is compared with its parent, because the first commit
                // of a new repository has no parent for First() to return.
                if (!initial)
                {
                    // Compares the first parent's tree with the new tree. Count is the number of
                    // changed entries, so 1 gives "1 change" and 3 gives "3 changes".
                    var differences = repository.Diff.Compare<TreeChanges>(commit.Parents.First().Tree, commit.Tree);
                    var dMessage = string.Format("{0} change{1}", differences.Count, differences.Count == 1 ? "" : "s");

                    return statusMessage + ". " + dMessage + ".";
                }
                else
                {
                    return statusMessage;
                }
            }
            catch (LibGit2SharpException libGit2SharpException)
            {
                // A nothing-to-commit result is passed on as the bare library message, and any
                // other library error gets an Error prefix. Both are logged and returned after the
                // commit-complete text.
                string error = libGit2SharpException.Message.Contains("nothing to commit") ? libGit2SharpException.Message : "Error: " + libGit2SharpException.Message;
                commitLog.SelectedIndex = commitLog.Items.Add(error);
                return message + " commit complete. " + error;
            }
            catch (Exception exception)
            {
                // Deletions and copies done by earlier passes stay in place when a later step
                // fails; only the commit is missing.
                var error = message + " commit complete. Error: " + exception.Message;
                commitLog.SelectedIndex = commitLog.Items.Add(error);
                return error;
            }
            finally
            {
                // Runs on every exit path, so the bar always ends at 100.
                commitProgress.Value = 100;
            }
        }

        /// <summary>
        /// Moves a workflow file within the repository, moves its data folder too when one exists,
        /// and commits both moves together. Both arguments are working paths under
        /// RunTime.WorkflowDirectory. Nothing happens when the old repository copy is missing.
        /// </summary>
        public static void RenameWorkflowCommit(string currentQuaberiaWkf, string newQuaberiaWkf)
        {
            try
            {
                FileInfo oldFile = new FileInfo(currentQuaberiaWkf.Replace(RunTime.WorkflowDirectory, RunTime.RepositoryMyWorkflowsDirectory));

                if (oldFile.Exists)
                {
                    var repository = RepositoryHelper.Initialise();

                    // File.Move throws when the new name already exists in the repository, and the
                    // catch below shows that error before any commit is made.
                    FileInfo newFile = new FileInfo(newQuaberiaWkf.Replace(RunTime.WorkflowDirectory, RunTime.RepositoryMyWorkflowsDirectory));

                    // Rename the specific workflow file
                    File.Move(oldFile.FullName, newFile.FullName);

                    // Rename the specific workflow file directory
                    DirectoryInfo oldDirectory = new DirectoryInfo(RunTime.GetWorkingDirectory(currentQuaberiaWkf, true).Replace(RunTime.DataDirectory, RunTime.RepositoryDataDirectory));
                    // A workflow with no repository data folder is renamed on its own. The folder
                    // paths come from RunTime.GetWorkingDirectory for the old and new names,
                    // mapped from RunTime.DataDirectory into RunTime.RepositoryDataDirectory.
                    if (oldDirectory.Exists)
                    {
                        // New name of the directory of the workflow
                        string newFilePath = RunTime.GetWorkingDirectory(newQuaberiaWkf, true).Replace(RunTime.DataDirectory, RunTime.RepositoryDataDirectory);
                        Directory.Move(oldDirectory.FullName, newFilePath);
                    }

                    // Commit change.
                    DateTime dateTime = DateTime.Now;

                    // Read after the move, so the Id comes from the file at its new name.
                    Workflow workflow = SerializeHelper.Deserialize<Workflow>(newFile.FullName);
                    string workflowId = workflow.Id;

                    Commands.Stage(repository, "*");
                    var signature = new Signature(WindowsIdentity.GetCurrent().Name, "projects@company.example", DateTimeOffset.Now);
                    // Example: renaming Orders to Invoices for Id 7 gives "Renamed Orders to
                    // Invoices (7) " followed by the timestamp.
                    Commit commit = repository.Commit("Renamed " + Path.GetFileNameWithoutExtension(oldFile.FullName) + " to " + Path.GetFileNameWithoutExtension(newFile.FullName) + " (" + workflowId + ") " + dateTime.ToString("dd/MM/yyyy HH:mm:ss"), signature, signature);
                    _commitService.SaveCommit(commit, dateTime);
                }
            }
            catch (LibGit2SharpException libGit2SharpException)
            {
                if (!libGit2SharpException.Message.Contains("nothing to commit"))
                {
                    MessageBox.Show("Error: " + libGit2SharpException.Message);
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show("Error: " + exception.Message);
            }
        }

        /// <summary>
        /// Renames a workflow folder in the repository together with its matching data folder, then
        /// commits. Nothing happens when the old repository folder is missing.
        /// </summary>
        public static void RenameWorkflowFolderCommit(string currentQuaberiaWkfFolder, string newQuaberiaWkfFolder)
        {
            try
            {
                DirectoryInfo oldDirectory = new DirectoryInfo(currentQuaberiaWkfFolder.Replace(RunTime.WorkflowDirectory, RunTime.RepositoryMyWorkflowsDirectory));

                if (oldDirectory.Exists)
                {
                    var repository = RepositoryHelper.Initialise();

                    DirectoryInfo newDirectory = new DirectoryInfo(newQuaberiaWkfFolder.Replace(RunTime.WorkflowDirectory, RunTime.RepositoryMyWorkflowsDirectory));

                    // Rename the workflow folder
                    Directory.Move(oldDirectory.FullName, newDirectory.FullName);

                    // Rename the data folder
                    DirectoryInfo oldDataDirectory = new DirectoryInfo(oldDirectory.FullName.Replace("My Workflows", "Data"));

                    // The data folder path is the workflow folder path with every "My Workflows"
                    // replaced by "Data", e.g. a folder ending My Workflows\Sales maps to one
                    // ending Data\Sales. When that folder is absent, only the workflow folder
                    // moves.
                    if (oldDataDirectory.Exists)
                    {
                        var newDataDirectoryPath = newDirectory.FullName.Replace("My Workflows", "Data");
                        Directory.Move(oldDataDirectory.FullName, newDataDirectoryPath);
                    }

                    // Commit change.
                    DateTime dateTime = DateTime.Now;
                    Commands.Stage(repository, "*");
                    var signature = new Signature(WindowsIdentity.GetCurrent().Name, "projects@company.example", DateTimeOffset.Now);
                    // Path.GetFileNameWithoutExtension on a folder path returns its last segment
                    // and also drops any text after a final dot in it.
                    Commit commit = repository.Commit("Renamed folder " + Path.GetFileNameWithoutExtension(oldDirectory.FullName) + " to " + Path.GetFileNameWithoutExtension(newDirectory.FullName) + " " + dateTime.ToString("dd/MM/yyyy HH:mm:ss"), signature, signature);
                    _commitService.SaveCommit(commit, dateTime);
                }
            }
            catch (LibGit2SharpException libGit2SharpException)
            {
                if (!libGit2SharpException.Message.Contains("nothing to commit"))
                {
                    MessageBox.Show("Error: " + libGit2SharpException.Message);
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show("Error: " + exception.Message);
            }
        }

        /// <summary>
        /// Commits the active workflow as an update, not a clone.
        /// </summary>
        public static void WorkflowCommit()
        {
            WorkflowCommit(RunTime.ActiveWorkflow, false);
        }

        /// <summary>
        /// Loads the workflow from disk and commits it; when deserialisation gives null, nothing is
        /// committed.
        /// </summary>
        public static void WorkflowCommit(string workflowPath)
        {
            Workflow workflow = SerializeHelper.Deserialize<Workflow>(workflowPath);
            if (workflow != null)
            {
                WorkflowCommit(workflow);
            }
        }

        /// <summary>
        /// Same as above, with a clone flag that changes only the commit message.
        /// </summary>
        public static void WorkflowCommit(string workflowPath, bool clone = false)
        {
            Workflow workflow = SerializeHelper.Deserialize<Workflow>(workflowPath);
            if (workflow != null)
            {
                WorkflowCommit(workflow, clone);
            }
        }

        /// <summary>
        /// Copies one workflow's files into the repository and commits them: its auto mapper xslt
        /// files, every xslt under its working directory, and the workflow file itself. Each path
        /// is mapped from RunTime.WorkingDirectory to RunTime.RepositoryDirectory. Errors are
        /// written to the active workflow's log when RunTime.CanLog is true and are dropped
        /// otherwise.
        /// </summary>
        public static void WorkflowCommit(Workflow workflow, bool clone = false)
        {
            try
            {
                var repository = RepositoryHelper.Initialise();

                // Copy specific workflow auto mapper files
                string[] autoMapperFiles = GetAutoMapperFilesForWorkflow(workflow);
                // GetAutoMapperFilesForWorkflow returns an empty array when the workflow has no
                // auto mapper tasks, so the loop then does nothing.
                if (autoMapperFiles != null)
                {
                    foreach (string autoMapperFile in autoMapperFiles)
                    {
                        var fileInfo = new FileInfo(autoMapperFile.Replace(RunTime.WorkingDirectory, RunTime.RepositoryDirectory));
                        if (!Directory.Exists(fileInfo.DirectoryName))
                        {
                            Directory.CreateDirectory(fileInfo.DirectoryName);
                        }

                        File.Copy(autoMapperFile, fileInfo.FullName, true);
                    }
                }

                // Copy all xslt files in the workflow directory
                string[] xsltFiles = Directory.GetFiles(workflow.WorkingDirectory, "*.xslt", SearchOption.AllDirectories);
                // The search is recursive. A missing working directory throws at the GetFiles
                // call, before the workflow file itself is copied.
                foreach (string xsltFile in xsltFiles)
                {
                    var fileInfo = new FileInfo(xsltFile.Replace(RunTime.WorkingDirectory, RunTime.RepositoryDirectory));
                    if (!Directory.Exists(fileInfo.DirectoryName))
                    {
                        Directory.CreateDirectory(fileInfo.DirectoryName);
                    }

                    File.Copy(xsltFile, fileInfo.FullName, true);
                }

                // Copy specific workflow file
                var file = new FileInfo(workflow.FilePath.Replace(RunTime.WorkingDirectory, RunTime.RepositoryDirectory));
                // The workflow file is copied last, after its supporting xslt files.
                if (!Directory.Exists(file.DirectoryName))
                {
                    Directory.CreateDirectory(file.DirectoryName);
                }
                File.Copy(workflow.FilePath, file.FullName, true);

                // Commit change.
                DateTime dateTime = DateTime.Now;
                string message = "Updated";
                if (clone)
                {
                    // For a clone, the original name is everything before the last space, e.g.
                    // "Orders 2" gives "Orders". A name with no space makes LastIndexOf return -1,
                    // so Substring throws; the general catch logs that and nothing is committed.
                    string initialWorkflowName = workflow.Name.Substring(0, workflow.Name.LastIndexOf(" "));
                    message = "Cloned " + initialWorkflowName + " as ";
                }

                Commands.Stage(repository, "*");
                var signature = new Signature(WindowsIdentity.GetCurrent().Name, "projects@company.example", DateTimeOffset.Now);
                // Example: an update of Orders with Id 7 gives "Updated Orders (7) workflow "
                // followed by the timestamp.
                Commit commit = repository.Commit(message + " " + workflow.Name + " (" + workflow.Id + ") workflow " + dateTime.ToString("dd/MM/yyyy HH:mm:ss"), signature, signature);

                // The commit is logged through the active workflow's log, not through the workflow
                // passed in.
                if (RunTime.CanLog)
                {
                    RunTime.ActiveWorkflow.Log.Info(string.Format("{0} - {1} / {2}", commit.Id, commit.Author, commit.Message));
                }
                // This overload also records the workflow Id with the commit.
                _commitService.SaveCommit(commit, workflow.Id, dateTime);
            }
            catch (LibGit2SharpException libGit2SharpException)
            {
                if (RunTime.CanLog)
                {
                    if (!libGit2SharpException.Message.Contains("nothing to commit"))
                    {
                        RunTime.ActiveWorkflow.Log.Error(libGit2SharpException.Message);
                    }
                }
            }
            catch (Exception exception)
            {
                if (RunTime.CanLog)
                {
                    RunTime.ActiveWorkflow.Log.Error(exception.Message);
                }
            }
        }

        /// <summary>
        /// Collects the xslt files of each auto mapper task in the workflow's saved XML. The XPath
        /// matches AutoMapperTask elements that are direct children of any Task element. Each one's
        /// Id child names a subfolder of RunTime.AutoMapperDirectory, which is searched
        /// recursively. A task without an Id child, or a missing subfolder, throws to the caller.
        /// </summary>
        private static string[] GetAutoMapperFilesForWorkflow(Workflow workflow)
        {
            var list = new System.Collections.Generic.List<string>();

            var document = new XmlDocument();
            // The file on disk is read, so changes made to the workflow object but not yet saved
            // are not seen.
            document.Load(workflow.FilePath);

            XmlNodeList nodes = document.SelectNodes("//Task/AutoMapperTask");
            foreach (XmlNode node in nodes)
            {
                string[] files = Directory.GetFiles(Path.Combine(RunTime.AutoMapperDirectory, node.SelectSingleNode("Id").InnerText), "*.xslt", SearchOption.AllDirectories);
                foreach (string file in files)
                {
                    list.Add(file);
                }
            }

            return list.ToArray();
        }

        /// <summary>
        /// Opens the repository at RunTime.RepositoryDirectory, running git init first when the
        /// folder does not exist. An existing folder is opened as it is, and each call returns a
        /// new Repository instance.
        /// </summary>
        private static Repository Initialise()
        {
            if (!Directory.Exists(RunTime.RepositoryDirectory))
            {
                Repository.Init(RunTime.RepositoryDirectory);
            }

            return new Repository(RunTime.RepositoryDirectory);
        }
    }
}
