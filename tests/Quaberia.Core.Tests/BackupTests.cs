using System;
using System.ComponentModel;
using System.Data.SQLite;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using LibGit2Sharp;
using Quaberia.Core.Connections;
using Quaberia.Core.Helpers;
using Quaberia.Core.Objects;
using Quaberia.Core.UI;
using Quaberia.Tests.Shared;
using Xunit;

namespace Quaberia.Core.Tests
{
    public class BackupTests
    {
        /// <summary>Saves a workflow of the tasks with a file in its data folder, as the designer saves it.</summary>
        private static string SaveWorkflow(string name, params Task[] tasks)
        {
            WorkflowHost.InitDatabases();
            var path = WorkflowHost.Save(name + "-" + Guid.NewGuid().ToString("N").Substring(0, 6), tasks);
            var workflow = RunTime.LoadWorkflow(path, new MemoryLog()).Workflow;
            SerializeHelper.Serialize(path, workflow);
            File.WriteAllText(Path.Combine(workflow.WorkingDirectory, "orders.csv"), "1,2");
            return path;
        }

        [Fact]
        public void ABackupOfTheWorkflowsIsRestoredOverChangedFiles()
        {
            var path = SaveWorkflow("backup", new AppendTask { Suffix = "b" });
            var original = File.ReadAllText(path);
            var backup = Path.Combine(WorkflowHost.NewFolder("backup"), "backup.zip");
            using (var stream = File.Create(backup))
            {
                Assert.True(BackupRestoreHelper.Backup(stream, new BackupOptions { Workflows = true }, new BaseProgressBar()));
            }
            File.WriteAllText(path, "damaged");

            Assert.True(BackupRestoreHelper.CheckBackupFile(backup));
            Assert.True(BackupRestoreHelper.Restore(backup, new BaseProgressBar()));

            Assert.Equal(original, File.ReadAllText(path));
            using (var zip = ZipFile.OpenRead(backup))
            {
                var names = zip.Entries.Select(e => e.FullName).ToList();
                Assert.Contains("My Workflows/" + Path.GetFileName(path), names);
                Assert.Contains("BackupInfo.xml", names);
                Assert.DoesNotContain(names, n => n.EndsWith("orders.csv") || n.EndsWith(".db"));
            }
        }

        /// <summary>A logs-only backup walks the data folder, which holds the log folder, but takes no other data; workflow sub-folders go with the workflows.</summary>
        [Fact]
        public void BackupOptionsPickFoldersAndFilesBySection()
        {
            WorkflowHost.Init();
            var logsOnly = new BackupOptions { Logs = true };
            Assert.True(logsOnly.ShouldIncludeFolder(RunTime.DataDirectory));
            Assert.True(logsOnly.ShouldIncludeFolder(RunTime.LogDirectory));
            Assert.True(logsOnly.ShouldIncludeFile(RunTime.LogDbFile));
            Assert.False(logsOnly.ShouldIncludeFile(RunTime.QuaberiaDbFile));
            Assert.False(logsOnly.ShouldIncludeFolder(Path.Combine(RunTime.DataDirectory, "orders")));
            Assert.True(new BackupOptions { Workflows = true }.ShouldIncludeFolder(Path.Combine(RunTime.WorkflowDirectory, "Sales")));
        }

        [Fact]
        public void APackageCarriesTheWorkflowItsDataConnectionAndVariables()
        {
            var connection = ConnectionTests.SaveConnection(new TestServerConnection { Host = "good", Password = "p" });
            RunTime.Variables.Add(new Variable("Region", "north"));
            var path = SaveWorkflow("package", new TestServerTask { ConnectionPointer = new ConnectionPointer<TestServerConnection>(connection.Id) }, new AppendTask { Suffix = new QuaberiaObject(QuaberiaObjectType.VariableValue, "Region") });
            var package = Path.Combine(WorkflowHost.NewFolder("package"), "orders.wpk");
            var worker = new BackgroundWorker { WorkerReportsProgress = true };

            WorkflowPackageHelper.ExportWorkflow(path, package, worker, new MemoryLog());

            var dataDirectory = RunTime.GetWorkingDirectory(path, false);
            RunTime.DeleteWorkflow(path);
            using (var service = new ConnectionService())
            {
                service.DeleteConnection(connection.Id);
            }
            RunTime.Variables.RemoveAll(v => v.Key == "Region");

            Assert.Equal(path, WorkflowPackageHelper.ImportWorkflow(package, null, worker, false));

            Assert.Equal("1,2", File.ReadAllText(Path.Combine(dataDirectory, "orders.csv")));
            Assert.Equal("north", RunTime.Variables.Single(v => v.Key == "Region").Value.Value);
            var run = WorkflowHost.Run(path, "a");
            Assert.Equal("a@good (open)", ((TestServerTask)run.Workflow.Tasks[0]).Output);
            Assert.Throws<Exception>(() => WorkflowPackageHelper.ImportWorkflow(package, WorkflowHost.NewFolder("elsewhere"), worker, false));
        }

        [Fact]
        public void ADamagedWorkflowIsRestoredFromTheBackupARunLeft()
        {
            var path = SaveWorkflow("restore", new AppendTask { Suffix = "b" });
            WorkflowHost.Run(path, "a");
            var backupFile = RestoreWorkflowHelper.GetBackupFileFromWorkflowFile(path);
            File.WriteAllText(path, "<Workflow");

            var restore = new RestoreWorkflow { WorkflowFile = path, BackupFile = backupFile };
            RestoreWorkflowHelper.RestoreWorkflow(restore);
            Assert.True(restore.IsSuccessful);
            Assert.True(RunTime.LoadWorkflow(path, new MemoryLog()).Success);

            File.WriteAllText(path, "<Workflow");
            var failed = new RestoreWorkflow { WorkflowFile = path, BackupFile = backupFile + ".missing" };
            RestoreWorkflowHelper.RestoreWorkflow(failed);
            Assert.False(failed.IsSuccessful);
            Assert.NotEmpty(failed.Error);
            Assert.Equal("<Workflow", File.ReadAllText(path));
        }

        [Fact]
        public void SavedWorkflowsAreCommittedToTheRepositoryAndRecorded()
        {
            var path = SaveWorkflow("commit", new AppendTask { Suffix = "b" });
            var kept = SaveWorkflow("kept", new AppendTask { Suffix = "c" });
            var workflow = RunTime.LoadWorkflow(path, new MemoryLog()).Workflow;

            RepositoryHelper.WorkflowCommit(path);

            using (var repository = new Repository(RunTime.RepositoryDirectory))
            {
                var commit = repository.Head.Tip;
                Assert.StartsWith("Updated " + workflow.Name + " (" + workflow.Id + ") workflow", commit.Message);
                Assert.NotNull(commit["My Workflows/" + Path.GetFileName(path)]);
                using (var db = DatabaseConnectionHelper.GetQuaberiaDatabaseSQLiteConnection())
                using (var command = new SQLiteCommand("SELECT WorkflowId FROM Commits WHERE CommitId = @id", db))
                {
                    db.Open();
                    command.Parameters.AddWithValue("@id", commit.Sha);
                    Assert.Equal(workflow.Id, command.ExecuteScalar());
                }
            }

            File.Delete(path);
            ListBox log = new ListBox(); Label label = new Label(); ProgressBar bar = new ProgressBar();
            var status = RepositoryHelper.FullCommit(false, ref log, ref label, ref bar);

            Assert.StartsWith("Full commit complete.", status);
            using (var repository = new Repository(RunTime.RepositoryDirectory))
            {
                Assert.Null(repository.Head.Tip["My Workflows/" + Path.GetFileName(path)]);
                Assert.NotNull(repository.Head.Tip["My Workflows/" + Path.GetFileName(kept)]);
            }
        }
    }
}
