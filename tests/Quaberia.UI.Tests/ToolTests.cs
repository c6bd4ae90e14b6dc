using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;
using Quaberia.Core;
using Quaberia.Core.Objects;
using Quaberia.Filesystem;
using Quaberia.Tests.Shared;
using Xunit;

namespace Quaberia.UI.Tests
{
    /// <summary>The designer's Tools menu: each form opened from it, filled in and confirmed as a user does.</summary>
    public class ToolTests
    {
        private static string SaveReplaceWorkflow(string name, string folder)
        {
            File.WriteAllText(Path.Combine(folder, "in.txt"), "red\nred red\n");
            var task = new FindAndReplaceText { Name = "Red to blue", OverwriteInputFile = false };
            task.InputFile.Value = Path.Combine(folder, "in.txt");
            task.OutputFile.Value = Path.Combine(folder, "out.txt");
            task.Find.Value = "red";
            task.Replace.Value = "blue";
            return WorkflowHost.Save(name + " " + Guid.NewGuid().ToString("N").Substring(0, 6), task);
        }

        [Fact]
        public void OptionsAreSavedOnOkAndShownWhenOpenedAgain()
        {
            var settings = Quaberia.Core.Settings.Instance;
            var (run, debug, from) = (settings.DoubleClickToRunWorkflow, settings.LogDebugMessages, settings.SmtpSendFromAddress);
            try
            {
                settings.DoubleClickToRunWorkflow = false;
                settings.LogDebugMessages = true;
                bool shownRun = false, shownNoDebug = false;
                string shownFrom = null, smtp = null, mail = "Reports " + Guid.NewGuid().ToString("N").Substring(0, 6);
                using (var host = new DesignerHost())
                {
                    using (new DialogAnswerer().On<OptionsForm>(f =>
                    {
                        DesignerHost.Field<RadioButton>(f, "radioRunWorkflow").Checked = true;
                        DesignerHost.Field<CheckBox>(f, "chkDisableDebugMessages").Checked = true;
                        DesignerHost.Field<TextBox>(f, "txtSmtpFromAddress").Text = "reports@example.test";
                        DesignerHost.Field<Button>(f, "btnOk").PerformClick();
                    }))
                    {
                        host.Click("options");
                    }
                    Assert.True(settings.DoubleClickToRunWorkflow);
                    Assert.False(settings.LogDebugMessages);
                    Assert.Equal("reports@example.test", settings.SmtpSendFromAddress);

                    using (new DialogAnswerer().On<OptionsForm>(f =>
                    {
                        shownRun = DesignerHost.Field<RadioButton>(f, "radioRunWorkflow").Checked;
                        shownNoDebug = DesignerHost.Field<CheckBox>(f, "chkDisableDebugMessages").Checked;
                        shownFrom = DesignerHost.Field<TextBox>(f, "txtSmtpFromAddress").Text;
                        // SMTP > Create New: the wizard's connection is listed.
                        DesignerHost.Field<TabControl>(f, "tbcOptions").SelectedTab = DesignerHost.Field<TabPage>(f, "tabSMTP");
                        var error = Record.Exception(() => DesignerHost.Field<Button>(f, "btnCreateSmtpConnection").PerformClick());
                        smtp = error?.Message ?? string.Join(", ", DesignerHost.Field<ComboBox>(f, "cmbSmtpConnection").Items.Cast<Quaberia.Core.Connections.Connection>().Select(c => c.Title));
                        f.Close();
                    }).On<Quaberia.Core.UI.ConnectionWizardForm>(f => DesignerTests.FinishWizard(f, mail)))
                    {
                        host.Click("options");
                    }
                }
                Assert.True(shownRun);
                Assert.True(shownNoDebug);
                Assert.Equal("reports@example.test", shownFrom);
                Assert.Contains(mail, smtp);
                Assert.False(settings.RestartRequired);
            }
            finally
            {
                settings.DoubleClickToRunWorkflow = run;
                settings.LogDebugMessages = debug;
                settings.SmtpSendFromAddress = from;
            }
        }

        [Fact]
        public void BackupHoldsTheWorkflowsAndRestoreWritesThemBack()
        {
            var folder = WorkflowHost.NewFolder("backup");
            var path = SaveReplaceWorkflow("Backed up", folder);
            var original = File.ReadAllText(path);
            // Outside the working directory, which the backup reads.
            var zip = Path.Combine(Path.GetTempPath(), "quaberia-backup-" + Guid.NewGuid().ToString("N") + ".zip");

            using (var host = new DesignerHost())
            {
                using (var answers = new DialogAnswerer().On<BackupRestoreForm>(f =>
                {
                    DesignerHost.Field<TextBox>(f, "txtFile").Text = zip;
                    DesignerHost.Field<Button>(f, "btnOk").PerformClick();
                }))
                {
                    host.Click("backup");
                    Assert.Contains("Data successfully backed up to '" + zip + "'.", answers.Messages);
                }
                using (var archive = new ZipFile(zip))
                {
                    var entry = archive.GetEntry("My Workflows/" + Path.GetFileName(path));
                    Assert.NotNull(entry);
                    Assert.NotNull(archive.GetEntry("BackupInfo.xml"));
                }

            }

            // As the form does in its own domain, the databases of this one are closed before their files are replaced.
            Quaberia.Core.Database.DatabaseConnectionManager.Instance.CloseAllConnections();
            File.WriteAllText(path, "damaged");
            var domain = AppDomain.CreateDomain("restore", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                var restorer = (Restorer)domain.CreateInstanceAndUnwrap(typeof(Restorer).Assembly.FullName, typeof(Restorer).FullName);
                var messages = restorer.Restore(zip, WorkflowHost.Init());
                Assert.Contains(messages, m => m.StartsWith("Existing workflows and data files will be overwritten"));
                Assert.Contains("Successfully restored data from the backup file. Quaberia will now restart.", messages);
            }
            finally
            {
                AppDomain.Unload(domain);
            }
            Assert.Equal(original, File.ReadAllText(path));
            File.Delete(zip);
        }

        /// <summary>
        /// Runs the restore form in a domain of its own: after a restore the form restarts the
        /// program, which Mono refuses where there is no entry assembly (as here) instead of
        /// ending the test run.
        /// </summary>
        public class Restorer : MarshalByRefObject
        {
            public string[] Restore(string zip, string workingDirectory)
            {
                Assert.Null(System.Reflection.Assembly.GetEntryAssembly());
                // As the program's startup does in this new domain.
                Quaberia.Core.Settings.Instance.DataPath = workingDirectory;
                Quaberia.Core.RunTime.SetWorkingDirectory();
                using (var answers = new DialogAnswerer().On<BackupRestoreForm>(f =>
                {
                    DesignerHost.Field<TextBox>(f, "txtFile").Text = zip;
                    DesignerHost.Field<Button>(f, "btnOk").PerformClick();
                }))
                using (var form = new BackupRestoreForm(false))
                {
                    form.ShowDialog();
                    return answers.Messages.ToArray();
                }
            }
        }

        [Fact]
        public void ABackupFileThatIsNotAZipIsRefused()
        {
            using (var host = new DesignerHost())
            using (var answers = new DialogAnswerer().On<BackupRestoreForm>(f =>
            {
                DesignerHost.Field<TextBox>(f, "txtFile").Text = Path.Combine(WorkflowHost.NewFolder("backup"), "workflows.tar");
                DesignerHost.Field<Button>(f, "btnOk").PerformClick();
                f.Close();
            }))
            {
                host.Click("backup");
                Assert.Equal(new[] { "The file should be in .zip format" }, answers.Messages);
            }
        }

        [Fact]
        public void SavingCommitsTheWorkflowAndTheCommitFormCommitsAll()
        {
            var settings = Quaberia.Core.Settings.Instance;
            var enabled = settings.RepositoryEnabled;
            try
            {
                settings.RepositoryEnabled = 1;
                var path = SaveReplaceWorkflow("Committed", WorkflowHost.NewFolder("commit"));
                using (var host = new DesignerHost(path))
                {
                    host.Designer.Editor.Workflow.Description = "first version";
                    host.Click("save");
                    var committed = Path.Combine(RunTime.RepositoryMyWorkflowsDirectory, Path.GetFileName(path));
                    Assert.Contains("first version", File.ReadAllText(committed));
                    using (var repository = new LibGit2Sharp.Repository(RunTime.RepositoryDirectory))
                    {
                        Assert.Contains(repository.Commits, c => c.Message.StartsWith("Updated " + Path.GetFileNameWithoutExtension(path)));
                    }

                    // A workflow not saved through the designer goes in with the full commit.
                    var other = SaveReplaceWorkflow("Not yet committed", WorkflowHost.NewFolder("commit"));
                    string logged = null;
                    using (new DialogAnswerer().On<CommitForm>(f =>
                    {
                        logged = string.Join("\n", DesignerHost.Field<ListBox>(f, "lbCommitLog").Items.Cast<object>());
                        f.Close();
                    }))
                    {
                        host.Click("commit");
                    }
                    Assert.Contains("Found repoistory at " + RunTime.RepositoryDirectory, logged);
                    Assert.Contains("Successfully copied " + other, logged);
                    Assert.True(File.Exists(Path.Combine(RunTime.RepositoryMyWorkflowsDirectory, Path.GetFileName(other))));
                    using (var repository = new LibGit2Sharp.Repository(RunTime.RepositoryDirectory))
                    {
                        Assert.StartsWith("Full commit ", repository.Head.Tip.Message);
                        Assert.NotNull(repository.Head.Tip["My Workflows/" + Path.GetFileName(other)]);
                    }
                }
            }
            finally
            {
                settings.RepositoryEnabled = enabled;
            }
        }

        [Fact]
        public void ExportLogsWritesTheLogHistoryAndTasksOfTheWorkflowsRunsToAZip()
        {
            var folder = WorkflowHost.NewFolder("export");
            var path = SaveReplaceWorkflow("Exported", folder);
            var zip = Path.Combine(folder, "logs.zip");
            using (var host = new DesignerHost(path))
            {
                host.Click("run");
                using (var answers = new DialogAnswerer { AnswerNo = true })
                {
                    answers.FileNames.Enqueue(zip);
                    answers.On<ExportLogsOptionsForm>(f =>
                    {
                        DesignerHost.Field<CheckBox>(f, "cbHistory").Checked = true;
                        DesignerHost.Field<CheckBox>(f, "cbTasks").Checked = true;
                        DesignerHost.Field<Button>(f, "btnOK").PerformClick();
                        f.Close();
                    });
                    host.Click("exportLogs");
                    Assert.Contains(answers.Messages, m => m.StartsWith("The logs were successfully saved to '" + zip + "'"));
                }
            }

            using (var archive = new ZipFile(zip))
            {
                string Read(string name) => new StreamReader(archive.GetInputStream(archive.GetEntry(name))).ReadToEnd();
                Assert.Contains("Workflow finished: Success", Read("logs.csv"));
                Assert.Contains("\"Success\"", Read("history.csv"));
                Assert.Contains("\"Red to blue\"", Read("tasks.csv"));
            }
        }

        [Fact]
        public void ExportLogsKeepsTheUsersFilesBesideTheZip()
        {
            var folder = WorkflowHost.NewFolder("export");
            File.WriteAllText(Path.Combine(folder, "logs.csv"), "my own logs");
            using (var host = new DesignerHost(SaveReplaceWorkflow("Exported", folder)))
            using (var answers = new DialogAnswerer { AnswerNo = true })
            {
                host.Click("run");
                answers.FileNames.Enqueue(Path.Combine(folder, "logs.zip"));
                answers.On<ExportLogsOptionsForm>(f =>
                {
                    DesignerHost.Field<CheckBox>(f, "cbTasks").Checked = true;
                    DesignerHost.Field<Button>(f, "btnOK").PerformClick();
                    f.Close();
                });
                host.Click("exportLogs");
                Assert.Equal("my own logs", File.ReadAllText(Path.Combine(folder, "logs.csv")));
            }
        }
    }
}
