using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft365Api;
using MimeKit;
using Quaberia.Core;
using Quaberia.Core.Connections;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Internet.Email.Objects;
using Quaberia.Internet.Email.Objects.IntegrationReporting;
using Quaberia.Internet.Email.UI;
using Quaberia.Tests.Shared;
using Xunit;

namespace Quaberia.Internet.Email.Tests
{
    /// <summary>Keeps the context variables and the attachment files each repeat of a repeater sees.</summary>
    public class RecordMessage : Task
    {
        public static readonly List<Dictionary<string, string>> Seen = new List<Dictionary<string, string>>();

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            var values = RunTime.ActiveWorkflow.ContextVariables.ToDictionary(v => v.Key, v => v.Value.Value?.ToString());
            var dir = values["AttachmentDirectory"];
            foreach (var file in Directory.GetFiles(dir)) values["file:" + Path.GetFileName(file)] = File.ReadAllText(file);
            Seen.Add(values);
            LastResult = ResultCode.Success;
            return input;
        }
    }

    /// <summary>Fails each repeat it runs in.</summary>
    public class FailMessage : Task
    {
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            LastResult = ResultCode.Fail;
            return input;
        }
    }

    public class EmailTaskTests
    {
        public EmailTaskTests() => WorkflowHost.InitDatabases();

        static QuaberiaObject List(params string[] values) => new QuaberiaObject(QuaberiaObjectType.ListValue, values.ToList());

        static SendEmail Send(SmtpConnection smtp, string to, string subject, string body) => new SendEmail
        {
            ConnectionPointer = new ConnectionPointer<BaseSmtpConnection>(smtp),
            From = "shop@quaberia.test", To = to, Subject = subject, Body = body
        };

        [Fact]
        public void SendEmailDeliversEachMessageWithItsCopiesAndAttachmentAndDropsInvalidRecipients()
        {
            MailServer.Clear("alice", "bob", "carol");
            var attachment = Path.Combine(WorkflowHost.NewFolder("send"), "orders.csv");
            File.WriteAllText(attachment, "id,qty\n1001,2\n");
            var smtp = MailServer.Smtp();
            var orders = Send(smtp, null, "Orders", "Two orders today");
            orders.To = List("alice@quaberia.test", "dave@intranet");
            orders.Cc = "bob@quaberia.test";
            orders.FromName = "Web Shop";
            orders.Attachments = List(attachment);
            var report = Send(smtp, "carol@quaberia.test", "Report", "<p>All <b>done</b></p>");
            report.HTMLBody = true;

            var run = WorkflowHost.SaveAndRun("send-email", null, orders, report);

            Assert.All(run.Workflow.Tasks, t => Assert.Equal(ResultCode.Success, t.LastResult));
            Assert.Contains(run.Log.Warnings, w => w.Contains("'dave@intranet' is not valid"));
            Assert.Contains("Sending email to: alice@quaberia.test, CC: bob@quaberia.test", run.Log.Infos);
            foreach (var user in new[] { "alice", "bob" })
            {
                var message = MailServer.Mailbox(user, 1).Single();
                Assert.Equal("Orders", message.Subject);
                Assert.Equal("\"Web Shop\" <shop@quaberia.test>", message.From.ToString());
                Assert.Equal("alice@quaberia.test", message.To.ToString());
                Assert.Equal("Two orders today", message.TextBody.Trim());
                var part = (MimePart)message.Attachments.Single();
                Assert.Equal("orders.csv", part.FileName);
                using (var content = new MemoryStream()) { part.Content.DecodeTo(content); Assert.Equal("id,qty\n1001,2\n", System.Text.Encoding.UTF8.GetString(content.ToArray())); }
            }
            var html = MailServer.Mailbox("carol", 1).Single();
            Assert.Equal("Report", html.Subject);
            Assert.Equal("<p>All <b>done</b></p>", html.HtmlBody.Trim());
        }

        [Fact]
        public void TheEditorsMicrosoftGenerateSignsInWithPkceAndItsTokenSendsEmailThroughMicrosoft365()
        {
            using (var microsoft = new Microsoft365StandIn("YOUR_MICROSOFT_CLIENT_ID", "ann@contoso.test"))
            {
                SmtpConnection smtp;
                using (var form = new Form())
                {
                    var editor = new OAuthEmailConnectionEditor();
                    form.Controls.Add(editor);
                    form.Show();
                    editor.Connection = new SmtpConnection { Title = "SMTP " + Guid.NewGuid().ToString("N").Substring(0, 6) };
                    ((RadioButton)editor.Controls.Find("rbMicrosoft", true)[0]).Checked = true;
                    SignInBrowser.Play(() => ((Button)editor.Controls.Find("btnMicrosoftGenerate", true)[0]).PerformClick());
                    smtp = (SmtpConnection)editor.Connection;
                }
                Assert.Equal("ann@contoso.test", smtp.MicrosoftUsername);
                using (var service = new ConnectionService()) service.SaveConnection(smtp);
                var send = Send(smtp, "alice@quaberia.test", "Signed in", "Sent through Microsoft 365");
                send.From = "ann@contoso.test";

                var run = WorkflowHost.SaveAndRun("send-email-microsoft", null, send);

                Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
                var message = microsoft.Store["messages"].Single();
                Assert.Equal("ann@contoso.test alice@quaberia.test", $"{message["user"]} {message["to"][0]}");
                Assert.Contains("Subject: Signed in", (string)message["data"]);
            }
        }

        [Fact]
        public void SendEmailWithoutAValidRecipientOrSenderFailsAndSendsNothing()
        {
            MailServer.Clear("alice");
            var smtp = MailServer.Smtp();
            var noRecipient = Send(smtp, "dave@intranet", "Lost", "x");
            noRecipient.Cc = "alice@quaberia.test";
            var noSender = Send(smtp, "alice@quaberia.test", "Anonymous", "x");
            noSender.From = "shop";

            var run = WorkflowHost.SaveAndRun("send-email-rejected", null, noRecipient, noSender);

            Assert.All(run.Workflow.Tasks, t => Assert.Equal(ResultCode.Fail, t.LastResult));
            Assert.Contains(run.Log.Errors, e => e.Contains("did not resolve to valid email address"));
            Assert.Contains(run.Log.Errors, e => e.Contains("single valid email address on the 'From'"));
            Assert.Empty(MailServer.Mailbox("alice", 0));
        }

        [Fact]
        public void EmailRepeaterRunsItsTasksForEachMessageWithItsAttachmentsThenDeletesThem()
        {
            MailServer.Clear("inbox");
            var withFile = new BodyBuilder { TextBody = "Please send 2 widgets" };
            withFile.Attachments.Add("po-1001.txt", System.Text.Encoding.UTF8.GetBytes("WIDGET x2"));
            MailServer.Deliver(new MimeMessage(new[] { new MailboxAddress("Acme Buying", "buyer@acme.test") }, new[] { MailboxAddress.Parse("inbox@quaberia.test") }, "Order 1001", withFile.ToMessageBody()));
            var withoutId = new MimeMessage(new[] { MailboxAddress.Parse("sales@beta.test") }, new[] { MailboxAddress.Parse("inbox@quaberia.test") }, "Order 1002", new TextPart("html") { Text = "<p>5 gadgets</p>" });
            withoutId.Headers.Remove(HeaderId.MessageId);
            MailServer.Store("inbox", withoutId);
            MailServer.Mailbox("inbox", 2);
            RecordMessage.Seen.Clear();
            var attachments = WorkflowHost.NewFolder("attachments");
            var repeater = new EmailRepeater
            {
                ConnectionPointer = new ConnectionPointer<Pop3Connection>(MailServer.Pop3("inbox@quaberia.test", "secret")),
                DeleteMessages = true,
                AttachmentsDirectory = new QuaberiaObject(QuaberiaObjectType.UriValue, attachments),
                Tasks = { new RecordMessage() }
            };

            var path = WorkflowHost.Save("email-repeater", repeater);
            var run = WorkflowHost.Run(path);

            var task = run.Workflow.Tasks.Single();
            Assert.Equal(ResultCode.Success, task.LastResult);
            Assert.Equal(2, task.OutCount);
            var seen = RecordMessage.Seen.OrderBy(s => s["Subject"]).ToList();
            Assert.Equal(new[] { "Order 1001", "Order 1002" }, seen.Select(s => s["Subject"]));
            Assert.Equal(new[] { "buyer@acme.test", "sales@beta.test" }, seen.Select(s => s["From"]));
            Assert.Equal("Acme Buying", seen[0]["FromName"]);
            Assert.Equal("Please send 2 widgets", seen[0]["BodyText"].Trim());
            Assert.Equal("WIDGET x2", seen[0]["file:po-1001.txt"]);
            Assert.Equal("<p>5 gadgets</p>", seen[1]["BodyTextHtml"].Trim());
            Assert.Empty(Directory.GetDirectories(attachments));
            Assert.Empty(MailServer.Mailbox("inbox", 0));

            Assert.Equal(ResultCode.SuccessNoData, WorkflowHost.Run(path).Workflow.Tasks.Single().LastResult);
        }

        [Fact]
        public void EmailRepeaterWithoutAConnectionOrWithAWrongPasswordFailsAndLeavesTheMailbox()
        {
            MailServer.Clear("inbox");
            MailServer.Deliver(new MimeMessage(new[] { MailboxAddress.Parse("buyer@acme.test") }, new[] { MailboxAddress.Parse("inbox@quaberia.test") }, "Order 1003", new TextPart("plain") { Text = "1 widget" }));
            MailServer.Deliver(new MimeMessage(new[] { MailboxAddress.Parse("buyer@acme.test") }, new[] { MailboxAddress.Parse("inbox@quaberia.test") }, "Order 1004", new TextPart("plain") { Text = "3 widgets" }));
            MailServer.Mailbox("inbox", 2);
            RecordMessage.Seen.Clear();
            var none = new EmailRepeater { ConnectionPointer = new ConnectionPointer<Pop3Connection>(Guid.Empty), DeleteMessages = true, Tasks = { new RecordMessage() } };
            var wrong = new EmailRepeater { ConnectionPointer = new ConnectionPointer<Pop3Connection>(MailServer.Pop3("inbox@quaberia.test", "wrong")), DeleteMessages = true, Tasks = { new RecordMessage() } };

            var run = WorkflowHost.SaveAndRun("email-repeater-rejected", null, none, wrong);

            Assert.All(run.Workflow.Tasks, t => Assert.Equal(ResultCode.Fail, t.LastResult));
            Assert.Contains("You must set a POP3 connection.", run.Log.Errors);
            Assert.Contains(run.Log.Errors, e => e.StartsWith("Failed to connect to POP3 Server"));
            Assert.Empty(RecordMessage.Seen);
            Assert.Equal(2, MailServer.Mailbox("inbox", 2).Count);
        }

        [Fact]
        public void EmailRepeaterThatBreaksOnAFailedMessageLeavesItAndTheUnprocessedMessagesOnTheServer()
        {
            MailServer.Clear("inbox");
            MailServer.Deliver(new MimeMessage(new[] { MailboxAddress.Parse("buyer@acme.test") }, new[] { MailboxAddress.Parse("inbox@quaberia.test") }, "Order 1005", new TextPart("plain") { Text = "1 widget" }));
            MailServer.Deliver(new MimeMessage(new[] { MailboxAddress.Parse("buyer@acme.test") }, new[] { MailboxAddress.Parse("inbox@quaberia.test") }, "Order 1006", new TextPart("plain") { Text = "3 widgets" }));
            MailServer.Mailbox("inbox", 2);
            var repeater = new EmailRepeater { ConnectionPointer = new ConnectionPointer<Pop3Connection>(MailServer.Pop3("inbox@quaberia.test", "secret")), DeleteMessages = true, BreakOnFailure = true, Tasks = { new FailMessage { BreakOnFailure = true } } };

            var task = WorkflowHost.SaveAndRun("email-repeater-failed", null, repeater).Workflow.Tasks.Single();

            Assert.Equal(ResultCode.Fail, task.LastResult);
            Assert.Equal(1, task.ErrorCount);
            Assert.Equal(2, MailServer.Mailbox("inbox", 2).Count);
        }

        [Fact]
        public void IfEmailExistsRunsItsTasksForEachWellFormedAddressAndRejectsAServerCheckWithoutALogin()
        {
            MailServer.Clear("alice");
            var smtp = MailServer.Smtp();
            var check = new EmailExists { Email = List("bob@quaberia.test", "carol@intranet", "dave@quaberia.test"), Tasks = { Send(smtp, "alice@quaberia.test", "Address is valid", "ok") } };
            var serverCheck = new EmailExists { Email = "bob@quaberia.test", CheckSMTPServer = true, Tasks = { Send(smtp, "alice@quaberia.test", "Checked on the server", "ok") } };

            var run = WorkflowHost.SaveAndRun("email-exists", null, check, serverCheck);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Contains("Email address is not in a valid format 'carol@intranet'", run.Log.Infos);
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[1].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("You must provide a valid 'Email Address To Contact SMTP Server As'"));
            Assert.Equal(new[] { "Address is valid", "Address is valid" }, MailServer.Mailbox("alice", 2).Select(m => m.Subject));
        }

        [Fact]
        public void IntegrationReportMailsTheMatchingRecordsOfTheSuccessAndFailFilesAndSkipsFilesWithoutRecords()
        {
            MailServer.Clear("bob");
            var folder = WorkflowHost.NewFolder("report");
            File.WriteAllText(Path.Combine(folder, "customers.xml"), "<Company><Customers><Customer><AccountReference>ACME01</AccountReference><CompanyName>Acme Ltd</CompanyName></Customer><Customer><AccountReference>BETA02</AccountReference><CompanyName>Beta plc</CompanyName></Customer></Customers></Company>");
            File.WriteAllText(Path.Combine(folder, "orders.xml"), "<Company><SalesOrders><SalesOrder><SalesOrderNumber>SO-1</SalesOrderNumber><Errors><Error><Description>Not enough stock for WIDGET</Description></Error></Errors></SalesOrder><SalesOrder><SalesOrderNumber>SO-2</SalesOrderNumber></SalesOrder></SalesOrders></Company>");
            File.WriteAllText(Path.Combine(folder, "empty.xml"), "<Company><Customers /></Company>");
            var fields = new List<Field> { new Field { Name = "Account", XPath = "AccountReference" }, new Field { Name = "Name", XPath = "CompanyName" } };
            var smtp = MailServer.Smtp();
            var report = new EmailIntegrationReport { ConnectionPointer = new ConnectionPointer<BaseSmtpConnection>(smtp), From = "shop@quaberia.test", To = "bob@quaberia.test" };
            report.ReportSettings.ReportName = "Nightly import";
            report.ReportSettings.SuccessFiles.Add(new InputFile { File = Path.Combine(folder, "customers.xml"), Format = "Quaberia XML", DataType = "Customers", Fields = fields });
            report.ReportSettings.FailFiles.Add(new InputFile
            {
                File = Path.Combine(folder, "orders.xml"), Format = "Quaberia XML", DataType = "Sales Orders",
                Fields = { new Field { Name = "Order", XPath = "SalesOrderNumber" } },
                Conditions = { new Condition { FieldName = "Error XPath", Function = Function.NotEqual, Value = "" } }
            });
            var nothing = new EmailIntegrationReport { ConnectionPointer = new ConnectionPointer<BaseSmtpConnection>(smtp), From = "shop@quaberia.test", To = "bob@quaberia.test" };
            nothing.ReportSettings.SuccessFiles.Add(new InputFile { File = Path.Combine(folder, "empty.xml"), Format = "Quaberia XML", DataType = "Customers", Fields = fields });

            var run = WorkflowHost.SaveAndRun("integration-report", null, report, nothing);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(ResultCode.SuccessNoData, run.Workflow.Tasks[1].LastResult);
            Assert.Contains("Integration report not sent, the success/fail files do not contain any records.", run.Log.Infos);
            var mail = MailServer.Mailbox("bob", 1).Single();
            Assert.Equal("Nightly import", mail.Subject);
            var html = mail.HtmlBody;
            Assert.Contains("2 customers successfully imported into Sage", html);
            Assert.Contains("<td >ACME01</td>", html);
            Assert.Contains("<td >Beta plc</td>", html);
            Assert.Contains("1 sales order failed to import into Sage", html);
            Assert.Contains("Not enough stock for WIDGET", html);
            Assert.DoesNotContain("SO-2", html);
        }

        [Fact]
        public void IntegrationReportMailsTheRecordsMatchingANameWithAnApostrophe()
        {
            MailServer.Clear("bob");
            var folder = WorkflowHost.NewFolder("report-apostrophe");
            File.WriteAllText(Path.Combine(folder, "customers.xml"), "<Company><Customers><Customer><AccountReference>OBRI01</AccountReference><CompanyName>O'Brien Ltd</CompanyName></Customer><Customer><AccountReference>BETA02</AccountReference><CompanyName>Beta plc</CompanyName></Customer></Customers></Company>");
            var report = new EmailIntegrationReport { ConnectionPointer = new ConnectionPointer<BaseSmtpConnection>(MailServer.Smtp()), From = "shop@quaberia.test", To = "bob@quaberia.test" };
            report.ReportSettings.SuccessFiles.Add(new InputFile
            {
                File = Path.Combine(folder, "customers.xml"), Format = "Quaberia XML", DataType = "Customers",
                Fields = { new Field { Name = "Account", XPath = "AccountReference" }, new Field { Name = "Name", XPath = "CompanyName" } },
                Conditions = { new Condition { FieldName = "Name", Function = Function.Equal, Value = "O'Brien Ltd" } }
            });

            var run = WorkflowHost.SaveAndRun("integration-report-apostrophe", null, report);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            var html = MailServer.Mailbox("bob", 1).Single().HtmlBody;
            Assert.Contains("<td >OBRI01</td>", html);
            Assert.DoesNotContain("BETA02", html);
        }
    }
}
