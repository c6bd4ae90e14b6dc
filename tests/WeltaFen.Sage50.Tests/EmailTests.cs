using System;
using System.IO;
using System.Linq;
using MimeKit;
using Quaberia.Core.Connections;
using Quaberia.Core.Objects;
using Quaberia.Database.SqlBuilder.Enums;
using Quaberia.Database.SqlBuilder.Objects;
using Quaberia.Internet.Email.Objects;
using Quaberia.Tests.Shared;
using Xunit;
using static Quaberia.Tests.Shared.TestFiles;
using static WeltaFen.Sage50.Tests.TestCompany;

namespace WeltaFen.Sage50.Tests
{
    /// <summary>Statements and invoices rendered by the report engine and e-mailed through an SMTP connection to Debian's aiosmtpd on loopback.</summary>
    public class EmailTests
    {
        [Fact]
        public void EmailStatementsAndInvoicesSendEachCustomersReportAndNotifyAboutACustomerWithoutAnAddress()
        {
            TestCompany.Connection.ToString();
            string p = "M" + OrderTests.Tag().Substring(1, 5).ToUpperInvariant();
            int number = new Random().Next(10000, 90000) * 10;
            var workspace = Open();
            foreach (var (suffix, email, balance, restrict) in new[] { ("A", "a@shop.test", 10.0, 0), ("B", "b@shop.test", 20.0, 0), ("C", "", 5.0, 0), ("R", "r@shop.test", 30.0, 1), ("N", "n@shop.test", -5.0, 0) })
            {
                Add(workspace, "SalesRecord", ("ACCOUNT_REF", p + suffix), ("NAME", "Customer " + suffix), ("E_MAIL", email), ("BALANCE", balance), ("RESTRICT_MAIL", restrict), ("CURRENCY", 1));
            }
            foreach (var (offset, suffix, printed) in new[] { (1, "A", 0), (2, "A", 0), (3, "B", 0), (4, "C", 0), (5, "A", 1) })
            {
                Add(workspace, "InvoiceRecord", ("INVOICE_NUMBER", (number + offset).ToString()), ("ACCOUNT_REF", p + suffix), ("INVOICE_NET", 10.0 * offset), ("PRINTED_CODE", printed));
            }
            workspace.Disconnect();
            var folder = WorkflowHost.NewFolder("email");
            string statement = Write(folder, "statement.report", "<Report Title=\"Statement\" Table=\"SALES_LEDGER\" Columns=\"ACCOUNT_REF,NAME,BALANCE\"><Criterion Name=\"CUSTOMER_REF_FROM\" Column=\"ACCOUNT_REF\" /><Criterion Name=\"CUSTOMER_REF_TO\" Column=\"ACCOUNT_REF\" /></Report>");
            string invoice = Write(folder, "invoice.report", "<Report Title=\"Invoice\" Table=\"INVOICE\" Columns=\"INVOICE_NUMBER,ACCOUNT_REF,INVOICE_NET\"><Criterion Name=\"INVOICE_NUMBER\" Column=\"INVOICE_NUMBER\" /></Report>");
            using (var server = new MailServer())
            {
                var smtp = new SmtpConnection { SmtpServer = "127.0.0.1", Port = server.Port };
                using (var service = new ConnectionService())
                {
                    smtp.Title = "SMTP " + p;
                    service.SaveConnection(smtp);
                }
                T Configure<T>(T task, string report) where T : EmailReportsBaseTask
                {
                    task.ConnectionPointer = TestCompany.Connection;
                    task.SmtpConnectionPointer = new ConnectionPointer<BaseSmtpConnection>(smtp);
                    task.ReportFile = FileValue(report);
                    task.From = "accounts@stand-in.test";
                    task.Subject = "Your " + task.ReportTypeName;
                    task.Body = "Please find attached.";
                    task.SendFailureEmail = true;
                    task.SendFailureEmailTo = "office@stand-in.test";
                    task.Where.Add(new Where { FieldName = "SALES_LEDGER.ACCOUNT_REF", Comparison = ComparisonEnum.Like, Value = p + "%" });
                    return task;
                }

                var (workflow, log) = WorkflowHost.SaveAndRun("email-reports", null, Configure(new EmailStatements(), statement), Configure(new EmailInvoices(), invoice));

                Assert.True(workflow.Tasks.All(t => t.Success), log.All);
                var sent = server.Messages.Select(m => m.Subject + " to " + string.Join(",", m.To.Mailboxes.Select(a => a.Address)) + ": " + string.Join(",", m.Attachments.OfType<MimePart>().Select(a => a.FileName))).OrderBy(s => s);
                Assert.Equal(new[]
                {
                    "Quaberia 'Email Invoices' Task Notification to office@stand-in.test: " + p + "C_INV" + (number + 4) + ".pdf",
                    "Quaberia 'Email Statements' Task Notification to office@stand-in.test: " + p + "C.pdf",
                    "Your invoice to a@shop.test: " + p + "A_INV" + (number + 1) + ".pdf",
                    "Your invoice to a@shop.test: " + p + "A_INV" + (number + 2) + ".pdf",
                    "Your invoice to b@shop.test: " + p + "B_INV" + (number + 3) + ".pdf",
                    "Your statement to a@shop.test: " + p + "A.pdf",
                    "Your statement to b@shop.test: " + p + "B.pdf",
                }, sent);
                Assert.All(server.Messages.SelectMany(m => m.Attachments.OfType<MimePart>()), a => { using (var pdf = new MemoryStream()) { a.Content.DecodeTo(pdf); Assert.StartsWith("%PDF", System.Text.Encoding.ASCII.GetString(pdf.ToArray())); } });
                Assert.Equal(new[] { "1", "1", "1", "0", "1" }, Enumerable.Range(1, 5).Select(i => Records("InvoiceRecord").Single(r => r.Text("INVOICE_NUMBER") == (number + i).ToString()).Text("PRINTED_CODE")));
            }
        }

        [Fact]
        public void EmailStatementsSendsNegativeBalancesOnlyWhenIncludedAndNoZeroBalances()
        {
            TestCompany.Connection.ToString();
            string p = "N" + OrderTests.Tag().Substring(1, 5).ToUpperInvariant();
            var workspace = Open();
            foreach (var (suffix, balance) in new[] { ("P", 10.0), ("N", -5.0), ("Z", 0.0) })
            {
                Add(workspace, "SalesRecord", ("ACCOUNT_REF", p + suffix), ("NAME", "Customer " + suffix), ("E_MAIL", suffix.ToLowerInvariant() + "@shop.test"), ("BALANCE", balance), ("RESTRICT_MAIL", 0), ("CURRENCY", 1));
            }
            workspace.Disconnect();
            string statement = Write(WorkflowHost.NewFolder("statements"), "statement.report", "<Report Title=\"Statement\" Table=\"SALES_LEDGER\" Columns=\"ACCOUNT_REF,BALANCE\"><Criterion Name=\"CUSTOMER_REF_FROM\" Column=\"ACCOUNT_REF\" /><Criterion Name=\"CUSTOMER_REF_TO\" Column=\"ACCOUNT_REF\" /></Report>");
            using (var server = new MailServer())
            {
                var smtp = new SmtpConnection { SmtpServer = "127.0.0.1", Port = server.Port, Title = "SMTP " + p };
                using (var service = new ConnectionService())
                {
                    service.SaveConnection(smtp);
                }
                EmailStatements Statements(bool negatives) => new EmailStatements
                {
                    ConnectionPointer = TestCompany.Connection, SmtpConnectionPointer = new ConnectionPointer<BaseSmtpConnection>(smtp), ReportFile = FileValue(statement),
                    From = "accounts@stand-in.test", Subject = negatives ? "All" : "Positive", Body = "Attached.", IncludeNegativeBalances = negatives,
                    Where = { new Where { FieldName = "SALES_LEDGER.ACCOUNT_REF", Comparison = ComparisonEnum.Like, Value = p + "%" } }
                };

                var (workflow, log) = WorkflowHost.SaveAndRun("email-statements-balances", null, Statements(true), Statements(false));

                Assert.True(workflow.Tasks.All(t => t.Success), log.All);
                Assert.Equal(new[] { "All to n@shop.test", "All to p@shop.test", "Positive to p@shop.test" }, server.Messages.Select(m => m.Subject + " to " + m.To.Mailboxes.Single().Address).OrderBy(s => s));
            }
        }
    }
}
