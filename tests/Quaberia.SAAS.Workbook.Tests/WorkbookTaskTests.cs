using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Quaberia.Core.Connections;
using Quaberia.Core.Objects;
using Quaberia.SAAS.Workbook.Objects;
using Quaberia.SAAS.Workbook.Tasks;
using Quaberia.Tests.Shared;
using WorkbookApi;
using Xunit;

namespace Quaberia.SAAS.Workbook.Tests
{
    public class WorkbookTaskTests
    {
        static WorkbookStandIn _api;
        static WorkbookConnection Valid, WrongPassword;

        /// <summary>The stand-in with an empty company, and the connections a user would save, pointed at it.</summary>
        static WorkbookStandIn Start()
        {
            if (_api == null)
            {
                _api = new WorkbookStandIn("ann", "s3cret");
                WorkflowHost.InitDatabases();
                Valid = Save(new WorkbookConnection { Url = _api.Url, Username = "ann", Password = "s3cret" });
                WrongPassword = Save(new WorkbookConnection { Url = _api.Url, Username = "ann", Password = "guess" });
            }
            _api.Reset();
            return _api;
        }

        static WorkbookConnection Save(WorkbookConnection connection)
        {
            using (var service = new ConnectionService())
            {
                connection.Title = "Workbook " + Guid.NewGuid().ToString("N").Substring(0, 6);
                service.SaveConnection(connection);
            }
            return connection;
        }

        static QuaberiaObject File(string folder, string name) => new QuaberiaObject(QuaberiaObjectType.FileValue, Path.Combine(folder, name));

        static XElement[] Records(QuaberiaObject file) => XElement.Load((string)file.Value).Elements().ToArray();

        /// <summary>The time as the server (Central European time) writes it, converted to local time.</summary>
        static DateTime ServerTimeAsLocal(DateTime serverTime) => TimeZoneInfo.ConvertTime(serverTime, TimeZoneInfo.FindSystemTimeZoneById("Central Europe Standard Time"), TimeZoneInfo.Local);

        [Fact]
        public void ExportExpensesExportsTheChangedEntriesOfAStatusWithCreditorsAndCurrencyAndAWrongPasswordIsRefused()
        {
            using var zone = LocalZone.NewYork();
            var api = Start();
            api.Add("currencies", new { Id = 1, Name = "Euro", IsoCode = "EUR" });
            api.Add("employee_creditors", new { Id = 501, EmployeeId = 7, EmployeeName = "Bo Berg", AccountNumber = "E7" });
            api.Add("expenses", new { Id = 11, ResourceId = 7, Description = "Train", CurrencyId = 1, Amount = 42.5, ApprovalStatus = 40, UpdateDate = "2024-03-01T10:00:00" });
            api.Add("expenses", new { Id = 12, ResourceId = 8, Description = "Hotel", CurrencyId = 1, Amount = 120, ApprovalStatus = 40, UpdateDate = "2024-03-02T11:30:00" });
            api.Add("expenses", new { Id = 13, ResourceId = 7, Description = "Taxi", CurrencyId = 1, ApprovalStatus = 40, UpdateDate = "2024-01-05T09:00:00" });
            api.Add("expenses", new { Id = 14, ResourceId = 7, Description = "Lunch", CurrencyId = 1, ApprovalStatus = 10, UpdateDate = "2024-03-03T09:00:00" });
            api.Add("expenses", new { Id = 15, ResourceId = 7, Description = "Parking", CurrencyId = 1, ApprovalStatus = 40, UpdateDate = "2024-02-01T00:30:00" });
            var export = new ExportExpenses
            {
                ConnectionPointer = new ConnectionPointer<WorkbookConnection>(Valid),
                OutputFile = File(WorkflowHost.NewFolder("expenses"), "expenses.xml"),
                ModifiedDate = new DateTime(2024, 2, 1)
            };

            var run = WorkflowHost.SaveAndRun("workbook-export-expenses", null, export);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            var expenses = Records(export.OutputFile);
            Assert.Equal(new[] { "Train", "Hotel" }, expenses.Select(e => e.Element("Description").Value));
            Assert.Equal("Bo Berg", expenses[0].Element("EmployeeCreditors").Descendants("EmployeeName").Single().Value);
            Assert.Empty(expenses[1].Element("EmployeeCreditors").Elements());
            Assert.Equal(new[] { "EUR", "EUR" }, expenses.Select(e => e.Element("Currency").Element("IsoCode").Value));
            // The next run takes the entries changed after the newest exported.
            Assert.Equal(ServerTimeAsLocal(new DateTime(2024, 3, 2, 11, 30, 0)), ((ExportExpenses)run.Workflow.Tasks[0]).ModifiedDate);
            Assert.Contains(api.Requests, r => r.Path == "/api/personalexpense/expenseentries" && r.Query["StatusId"] == "40");

            export.ConnectionPointer = new ConnectionPointer<WorkbookConnection>(WrongPassword);
            run = WorkflowHost.SaveAndRun("workbook-export-expenses-refused", null, export);
            Assert.Equal(ResultCode.ConnectionFailed, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("please check credentials"));
        }

        [Fact]
        public void ExportInvoicesExportsTheChangedInvoicesOfAStatusWithLinesDebtorsActivitiesAndDepartmentsAndAnExpiredSessionFails()
        {
            var api = Start();
            api.Add("debtors", new { Id = 21, Name = "Acme Ltd", AccountNumber = "ACME" });
            api.Add("debtors", new { Id = 22, Name = "Acme Deliveries", AccountNumber = "ACMED" });
            api.Add("activities", new { Id = 31, ActivityShortName = "Design" });
            api.Add("activities", new { Id = 32, ActivityShortName = "Print" });
            api.Add("invoices", new { Id = 101, Number = "INV-101", Stat = 60, DebtorId = 21, DeliveryArpAccId = 22, UpdateDate = "2024-03-01T10:00:00" });
            api.Add("invoices", new { Id = 102, Number = "INV-102", Stat = 60, DebtorId = 22, DeliveryArpAccId = 22, UpdateDate = "2024-03-04T08:00:00" });
            api.Add("invoices", new { Id = 103, Number = "INV-103", Stat = 40, DebtorId = 21, DeliveryArpAccId = 21, UpdateDate = "2024-03-04T08:00:00" });
            api.Add("invoice_lines", new { Id = 1001, InvoiceId = 101, ActivityId = 31, Description = "Logo", AmountNet = 300 });
            api.Add("invoice_lines", new { Id = 1002, InvoiceId = 101, ActivityId = 32, Description = "Flyers", AmountNet = 80 });
            api.Add("invoice_lines", new { Id = 1003, InvoiceId = 102, ActivityId = 31, Description = "Web", AmountNet = 900 });
            api.Add("departments", new { Id = 41, InvoiceId = 101, ActivityId = 31, DepartmentName = "Studio" });
            api.Add("departments", new { Id = 42, InvoiceId = 102, ActivityId = 31, DepartmentName = "Digital" });
            var export = new ExportInvoices
            {
                ConnectionPointer = new ConnectionPointer<WorkbookConnection>(Valid),
                OutputFile = File(WorkflowHost.NewFolder("invoices"), "invoices.xml"),
                ModifiedDate = new DateTime(2024, 2, 1)
            };

            var run = WorkflowHost.SaveAndRun("workbook-export-invoices", null, export);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            var invoices = Records(export.OutputFile);
            Assert.Equal(new[] { "INV-101", "INV-102" }, invoices.Select(i => i.Element("Number").Value));
            Assert.Equal(new[] { "Acme Ltd", "Acme Deliveries" }, invoices.Select(i => i.Element("Debtor").Element("Name").Value));
            Assert.Equal("Acme Deliveries", invoices[0].Element("DeliveryDebtor").Element("Name").Value);
            var lines = invoices[0].Element("InvoiceItems").Elements().ToArray();
            Assert.Equal(new[] { "Design", "Print" }, lines.Select(l => l.Element("Activity").Element("ActivityShortName").Value));
            Assert.Equal("Studio", lines[0].Element("Departments").Descendants("DepartmentName").Single().Value);
            Assert.Empty(lines[1].Element("Departments").Elements());
            Assert.Equal(ServerTimeAsLocal(new DateTime(2024, 3, 4, 8, 0, 0)), ((ExportInvoices)run.Workflow.Tasks[0]).ModifiedDate);

            // The handshake signs in, but the session has expired by the time of the export.
            api.SessionLifetime = TimeSpan.Zero;
            run = WorkflowHost.SaveAndRun("workbook-export-invoices-expired", null, export);
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("Error exporting: The session has expired."));
        }

        [Fact]
        public void ImportInvoicesCreatesSupplierInvoicesWithAllTheirLinesAndFailsAnInvoiceOfAnUnknownCreditor()
        {
            var api = Start();
            api.Add("creditors", new { Id = 61, Name = "Paper Co" });
            api.Add("creditors", new { Id = 62, Name = "Ink Ltd" });
            var folder = WorkflowHost.NewFolder("creditor-invoices");
            string Line(string comment, int account, decimal net, int vat) => $"<CreditorInvoiceLine><AccountId>{account}</AccountId><ActivityVATId>{vat}</ActivityVATId><Comment>{comment}</Comment><CreditorVATId>{vat}</CreditorVATId><NetAmount>{net}</NetAmount><VATAmount>{net / 5}</VATAmount></CreditorInvoiceLine>";
            string Invoice(int creditor, string number, decimal total, params string[] lines) => $"<CreditorInvoice><CompanyId>1</CompanyId><CreditorId>{creditor}</CreditorId><CurrencyId>1</CurrencyId><InvoiceDate>2024-03-01T00:00:00</InvoiceDate><InvoiceNumber>{number}</InvoiceNumber><TotalCurrencyAmount>{total}</TotalCurrencyAmount><CreditorInvoiceLines>{string.Concat(lines)}</CreditorInvoiceLines></CreditorInvoice>";
            System.IO.File.WriteAllText(Path.Combine(folder, "input.xml"), "<ArrayOfCreditorInvoices>" +
                Invoice(61, "P-1", 120, Line("A4 paper", 4010, 60, 3), Line("A3 paper", 4010, 30, 3), Line("Delivery", 4020, 10, 0)) +
                Invoice(99, "X-1", 12, Line("Ghost", 4010, 10, 3)) +
                Invoice(62, "I-7", 24, Line("Black ink", 4030, 20, 3)) +
                "</ArrayOfCreditorInvoices>");
            var import = new ImportCreditorInvoices
            {
                ConnectionPointer = new ConnectionPointer<WorkbookConnection>(Valid),
                InputFile = File(folder, "input.xml"),
                SuccessFile = File(folder, "success.xml"),
                FailFile = File(folder, "fail.xml")
            };

            var run = WorkflowHost.SaveAndRun("workbook-import-creditor-invoices", null, import);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "P-1", "I-7" }, api.Store["vouchers"].Select(v => (string)v["InvoiceNumber"]));
            var paper = api.Details((string)api.Store["vouchers"][0]["Id"]);
            Assert.Equal(new[] { "A4 paper", "A3 paper", "Delivery" }, paper.Select(l => (string)l["Comment"]));
            Assert.Equal(new[] { 60m, 30m, 10m }, paper.Select(l => (decimal)l["NetAmount"]));
            Assert.Equal(new[] { 4010, 4010, 4020 }, paper.Select(l => (int)l["AccountId"]));
            Assert.Equal(new[] { 3, 3, 0 }, paper.Select(l => (int)l["CreditorVATId"]));
            Assert.Equal(new[] { "Black ink" }, api.Details((string)api.Store["vouchers"][1]["Id"]).Select(l => (string)l["Comment"]));
            Assert.Equal(new[] { "P-1", "I-7" }, Records(import.SuccessFile).Select(r => r.Element("InvoiceNumber").Value));
            Assert.Equal(new[] { "X-1" }, Records(import.FailFile).Select(r => r.Element("InvoiceNumber").Value));
            Assert.Contains("Error uploading creditor invoice: Creditor 99 was not found.", run.Log.Errors);
        }

        [Fact]
        public void ImportCreditorInvoicesLosesNoInvoiceWhoseUploadThrows()
        {
            var api = Start();
            api.Add("creditors", new { Id = 61, Name = "Paper Co" });
            var folder = WorkflowHost.NewFolder("creditor-invoices-no-lines");
            System.IO.File.WriteAllText(Path.Combine(folder, "input.xml"), "<ArrayOfCreditorInvoices><CreditorInvoice><CompanyId>1</CompanyId><CreditorId>61</CreditorId><CurrencyId>1</CurrencyId>" +
                "<InvoiceDate>2024-03-01T00:00:00</InvoiceDate><InvoiceNumber>P-2</InvoiceNumber><TotalCurrencyAmount>50</TotalCurrencyAmount></CreditorInvoice></ArrayOfCreditorInvoices>");
            var import = new ImportCreditorInvoices { ConnectionPointer = new ConnectionPointer<WorkbookConnection>(Valid),
                InputFile = File(folder, "input.xml"), SuccessFile = File(folder, "success.xml"), FailFile = File(folder, "fail.xml") };

            WorkflowHost.SaveAndRun("workbook-import-creditor-invoices-no-lines", null, import);

            // An invoice without lines makes the upload throw; it must still reach one of the files.
            Assert.Equal(new[] { "P-2" }, Records(import.SuccessFile).Concat(Records(import.FailFile)).Select(r => r.Element("InvoiceNumber").Value));
        }

        [Fact]
        public void UpdateInvoicePaymentStatusMarksFinalisedInvoicesPaidAndFailsInvoicesNotReadyOrWithoutAnId()
        {
            var api = Start();
            foreach (var (id, status) in new[] { (201, 40), (202, 50), (203, 70), (204, 10) })
            {
                api.Add("invoices", new { Id = id, Number = "INV-" + id, Stat = 60, PaymentStatusId = status });
            }
            var folder = WorkflowHost.NewFolder("payment-status");
            System.IO.File.WriteAllText(Path.Combine(folder, "input.xml"), "<ArrayOfInvoice>" +
                string.Concat(new[] { 201, 202, 203, 204 }.Select(id => $"<Invoice><Id>{id}</Id><Number>INV-{id}</Number></Invoice>")) +
                "<Invoice><Number>INV-none</Number></Invoice></ArrayOfInvoice>");
            var update = new UpdateInvoicePaymentStatus
            {
                ConnectionPointer = new ConnectionPointer<WorkbookConnection>(Valid),
                InputFile = File(folder, "input.xml"),
                SuccessFile = File(folder, "success.xml"),
                FailFile = File(folder, "fail.xml")
            };

            var run = WorkflowHost.SaveAndRun("workbook-update-payment-status", null, update);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { 70, 70, 70, 10 }, api.Store["invoices"].Select(i => (int)i["PaymentStatusId"]));
            Assert.Equal(new[] { "INV-201", "INV-202", "INV-203" }, Records(update.SuccessFile).Select(r => r.Element("Number").Value));
            Assert.Equal(new[] { "INV-204", "INV-none" }, Records(update.FailFile).Select(r => r.Element("Number").Value));
            Assert.Contains("Invoice 203 : already marked as 'paid'.", run.Log.Warnings);
            Assert.Contains("Invoice 204 : not ready to be marked as 'paid', finalise the invoice.", run.Log.Errors);
            Assert.Equal(2, api.Requests.Count(r => r.Path.EndsWith("/change/paymentstatus")));
        }
    }
}
