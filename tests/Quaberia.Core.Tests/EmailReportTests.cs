using System;
using System.IO;
using System.Linq;
using MailKit.Security;
using MimeKit;
using Quaberia.Core.Connections;
using Quaberia.Core.Database;
using Quaberia.Core.Log;
using Quaberia.Core.Objects;
using Quaberia.Core.Progress;
using Quaberia.Tests.Shared;
using Xunit;

namespace Quaberia.Core.Tests
{
    /// <summary>An SMTP account with the members the report sender reads.</summary>
    public class TestSmtpConnection : Connection
    {
        public string SmtpServer { get; set; }
        public int Port { get; set; }
        public SecureSocketOptions EncryptionMethod { get; set; }
        public string SmtpUsername { get; set; }
        public string SmtpPassword { get; set; }
        public override bool TestConnection(out string errorMsg) { errorMsg = null; return true; }
    }

    public class EmailReportTests : IDisposable
    {
        /// <summary>Later tests send no reports to a stopped mail server.</summary>
        public void Dispose() => Settings.Instance.SmtpConnectionId = Guid.Empty;

        /// <summary>Points the program's SMTP settings at the mail server through a saved connection.</summary>
        private static void UseMailServer(MailServer server)
        {
            var smtp = ConnectionTests.SaveConnection(new TestSmtpConnection { SmtpServer = "127.0.0.1", Port = server.Port, EncryptionMethod = SecureSocketOptions.None });
            Settings.Instance.SmtpConnectionId = smtp.Id;
            Settings.Instance.SmtpSendFromAddress = "quaberia@localhost";
        }

        /// <summary>Runs the workflow as the program's headless run does, logging and reporting to the log database.</summary>
        private static void Run(string path)
        {
            using (var database = new LogDatabase())
            {
                var log = new LogService(new DatabaseLogRepository(database), new DefaultTimeProvider());
                RunTime.RunWorkflow(path, new NullProgress(), log, new ReportingService(new DatabaseReportingRepository(database)), new QuaberiaObject("a"));
            }
        }

        [Fact]
        public void ARunSendsItsReportWithTasksAndLogToTheWorkflowAddresses()
        {
            using (var server = new MailServer())
            {
                UseMailServer(server);
                var path = WorkflowHost.Save("report", new AppendTask { Name = "First", Suffix = "b" }, new AppendTask { Name = "Second", Suffix = "c" });
                var workflow = RunTime.LoadWorkflow(path, new MemoryLog()).Workflow;
                workflow.EmailReport = Workflow.SendReport.Always;
                workflow.EmailLog = Workflow.SendLog.Always;
                workflow.EmailReportAddresses = "ops@example.test, lead@example.test";
                Helpers.SerializeHelper.Serialize(path, workflow);

                Run(path);

                var message = Assert.Single(server.Messages);
                Assert.Equal("Quaberia Workflow Report for 'report'", message.Subject);
                Assert.Equal("quaberia@localhost", message.From.Mailboxes.Single().Address);
                Assert.Equal(new[] { "ops@example.test", "lead@example.test" }, message.To.Mailboxes.Select(m => m.Address));
                Assert.Contains("<td >First</td>", message.HtmlBody);
                Assert.Contains("<td >Second</td>", message.HtmlBody);
                Assert.Contains("Running: Second", message.HtmlBody);
            }
        }

        [Fact]
        public void AFailedConnectionSendsItsOwnReportAndAFailureReportOnlyOnFailure()
        {
            using (var server = new MailServer())
            {
                UseMailServer(server);
                ConnectionTests.SaveConnection(new TestServerConnection { Host = "bad" }, isDefault: true);
                var ok = WorkflowHost.Save("fine", new AppendTask { Suffix = "b" });
                var failing = WorkflowHost.Save("failing", new TestServerTask { BreakOnFailure = true });
                foreach (var path in new[] { ok, failing })
                {
                    var workflow = RunTime.LoadWorkflow(path, new MemoryLog()).Workflow;
                    workflow.EmailReport = Workflow.SendReport.OnFailure;
                    workflow.EmailReportAddresses = "ops@example.test";
                    Helpers.SerializeHelper.Serialize(path, workflow);
                    Run(path);
                }

                var messages = server.Messages;
                Assert.Equal(new[] { "Quaberia Failed to Connect to Test Server", "Quaberia Workflow Report for 'failing'" }, messages.Select(m => m.Subject));
                Assert.Contains("host &#39;bad&#39; refused the login", messages[0].HtmlBody);
            }
        }
    }
}
