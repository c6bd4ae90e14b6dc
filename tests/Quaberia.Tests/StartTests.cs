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
                var login = program.Xdo(120, "search", "--sync", "--name", "'Quaberia Workflow - Login'");
                Assert.NotNull(login);
                System.Threading.Thread.Sleep(1000);
                program.Xdo(10, "windowfocus", "--sync", login);
                program.Xdo(10, "type", "--delay", "50", "admin");
                program.Xdo(10, "key", "Tab");
                program.Xdo(10, "type", "--delay", "50", "wrong");
                program.Xdo(10, "key", "Return");
                System.Threading.Thread.Sleep(2000);
                Assert.False(program.Process.HasExited);
                Assert.Equal(login, program.Xdo(10, "search", "--name", "'Quaberia Workflow - Login'"));

                // The refused password is selected, so typing replaces it.
                program.Xdo(10, "type", "--delay", "50", "secret");
                program.Xdo(10, "key", "Return");
                var licence = program.Xdo(180, "search", "--sync", "--name", "'Quaberia Licensing'");
                Assert.NotNull(licence);
                Assert.Null(program.Xdo(1, "search", "--name", "'Quaberia Workflow - Login'"));
                // The splash stays open while its start-up steps show the licence message.
                Assert.NotNull(program.Xdo(5, "search", "--name", "'^Quaberia Workflow$'"));
                program.Xdo(10, "windowfocus", "--sync", licence);
                program.Xdo(10, "key", "Return");
                Assert.True(program.WaitForExit(60));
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
                Assert.True(program.WaitForExit(180));
            }

            var entries = ProgramStart.LogEntries();
            Assert.Contains("Error: Application not licensed: Invalid License.", entries);
            Assert.DoesNotContain(entries, e => e.Contains("Workflow started"));
            Assert.Equal(lastWrite, File.GetLastWriteTimeUtc(workflow));
        }
    }
}
