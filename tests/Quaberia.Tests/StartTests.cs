using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Quaberia.Authentication.Core;
using Quaberia.Authentication.UI;
using Quaberia.Tests.Shared;
using Xunit;

namespace Quaberia.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartShowsLoginRefusesAWrongPasswordThenRunsTheStartupStepsAndEndsAtTheLicenceMessage()
        {
            using (ProgramStart.WriteUser(ProgramStart.UsersFolder, "admin", "secret"))
            using (var program = ProgramStart.Start())
            {
                try
                {
                    var login = ProgramStart.Xdo(120, "search", "--sync", "--name", "'Quaberia Workflow - Login'");
                    Assert.NotNull(login);
                    System.Threading.Thread.Sleep(1000);
                    ProgramStart.Xdo(10, "windowfocus", "--sync", login);
                    ProgramStart.Xdo(10, "getwindowfocus");
                    ProgramStart.Xdo(10, "type", "--delay", "50", "admin");
                    ProgramStart.Xdo(10, "getwindowfocus");
                    ProgramStart.Xdo(10, "key", "Tab");
                    ProgramStart.Xdo(10, "type", "--delay", "50", "wrong");
                    ProgramStart.Xdo(10, "key", "Return");
                    System.Threading.Thread.Sleep(2000);
                    System.Diagnostics.Process.Start("import", "-window root /tmp/q053/shot1.png").WaitForExit();
                    Assert.False(program.HasExited);
                    Assert.Equal(login, ProgramStart.Xdo(10, "search", "--name", "'Quaberia Workflow - Login'"));

                    // The refused password is selected, so typing replaces it.
                    ProgramStart.Xdo(10, "type", "--delay", "50", "secret");
                    ProgramStart.Xdo(10, "key", "Return");
                    System.Threading.Thread.Sleep(5000);
                    System.Diagnostics.Process.Start("import", "-window root /tmp/q053/shot.png").WaitForExit();
                    var licence = ProgramStart.Xdo(10, "search", "--sync", "--name", "'Quaberia Licensing'");
                    Assert.NotNull(licence);
                    Assert.Null(ProgramStart.Xdo(1, "search", "--name", "'Quaberia Workflow - Login'"));
                    // The splash stays open while its start-up steps show the licence message.
                    Assert.NotNull(ProgramStart.Xdo(5, "search", "--name", "'^Quaberia Workflow$'"));
                    ProgramStart.Xdo(10, "windowfocus", "--sync", licence);
                    ProgramStart.Xdo(10, "key", "Return");
                    Assert.True(program.WaitForExit(60000));
                }
                finally
                {
                    if (!program.HasExited) program.Kill();
                }
            }

            Assert.Contains("Error: Application not licensed: Invalid License.", ProgramStart.LogEntries());
        }

        [Fact]
        public void LoginRefusesAnEmptyOrWrongPasswordWithTheFormsMessageAndAcceptsTheRightOne()
        {
            var folder = WorkflowHost.NewFolder("users");
            ProgramStart.WriteUser(folder, "admin", "secret");
            var userManager = new UserManager(folder);
            var passwords = new[] { "", "wrong", "secret" };
            var messages = new string[2];
            DialogResult result;

            using (var form = new LoginForm(userManager) { AppName = "Quaberia Workflow" })
            using (var timer = new Timer { Interval = 200 })
            {
                var step = 0;
                timer.Tick += (s, e) =>
                {
                    if (step == passwords.Length) { timer.Stop(); form.Close(); return; }
                    if (step > 0) messages[step - 1] = form.Controls["lblMessage"].Text;
                    form.Controls["txtUsername"].Text = "admin";
                    form.Controls["txtPassword"].Text = passwords[step++];
                    ((Button)form.Controls["btnLogin"]).PerformClick();
                };
                timer.Start();
                result = form.ShowDialog();
            }

            Assert.Equal("Username or password incorrect", messages[0]);
            Assert.Equal("Username or password incorrect", messages[1]);
            Assert.Equal(DialogResult.OK, result);
            Assert.Equal("admin", userManager.ActiveUser.Username);
        }

        [Fact]
        public void HeadlessStartLogsTheLicenceRefusalAndRunsNoWorkflow()
        {
            var workflow = WorkflowHost.Save("headless");
            var lastWrite = File.GetLastWriteTimeUtc(workflow);

            using (var program = ProgramStart.Start("/r", workflow))
            {
                Assert.True(program.WaitForExit(180000));
            }

            var entries = ProgramStart.LogEntries();
            Assert.Contains("Error: Application not licensed: Invalid License.", entries);
            Assert.DoesNotContain(entries, e => e.Contains("Workflow started"));
            Assert.Equal(lastWrite, File.GetLastWriteTimeUtc(workflow));
        }
    }
}
