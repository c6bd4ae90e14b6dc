using System;
using System.Linq;
using Quaberia.Core.Objects;
using Quaberia.SAAS.Xero.Tasks;
using Quaberia.Tests.Shared;
using Xunit;
using static Quaberia.SAAS.Xero.Tests.XeroOrganisation;

namespace Quaberia.SAAS.Xero.Tests
{
    public class XeroAllocationTests
    {
        [Fact]
        public void AllocatePaymentsAppliesCreditsAndOverpaymentsToTheClosestInvoicesOfEachContactAndRefusesABadDate()
        {
            var xero = Start();
            var acme = xero.Add("Contacts", new { Name = "Acme Trading", ContactNumber = "ACME001" });
            xero.Add("Contacts", new { Name = "Bolt Supplies", ContactNumber = "BOLT001" });
            xero.Add("Invoices", new { Type = "ACCREC", Contact = new { ContactNumber = "ACME001" }, Date = "2024-03-01T00:00:00", Status = "AUTHORISED", LineItems = new[] { new { Description = "Mugs", UnitAmount = 100m } } });
            xero.Add("CreditNotes", new { Type = "ACCRECCREDIT", Contact = new { ContactNumber = "ACME001" }, Date = "2024-03-02T00:00:00", Status = "AUTHORISED", LineItems = new[] { new { Description = "Refund", UnitAmount = 120m } } });
            xero.Add("Invoices", new { Type = "ACCREC", Contact = new { ContactNumber = "BOLT001" }, Date = "2024-03-03T00:00:00", Status = "AUTHORISED", LineItems = new[] { new { Description = "Tea", UnitAmount = 50m } } });
            xero.Add("CreditNotes", new { Type = "ACCRECCREDIT", Contact = new { ContactNumber = "BOLT001" }, Date = "2024-03-04T00:00:00", Status = "AUTHORISED", LineItems = new[] { new { Description = "Refund", UnitAmount = 50m } } });
            xero.Add("Invoices", new { Type = "ACCREC", Contact = new { ContactNumber = "ACME001" }, Date = "2024-03-05T00:00:00", Status = "AUTHORISED", LineItems = new[] { new { Description = "Cups", UnitAmount = 60m } } });
            xero.Add("Invoices", new { Type = "ACCREC", Contact = new { ContactNumber = "ACME001" }, Date = "2024-03-05T00:00:00", Status = "DRAFT", LineItems = new[] { new { Description = "Draft", UnitAmount = 70m } } });
            xero.Add("Overpayments", new { Type = "RECEIVE-OVERPAYMENT", Contact = new { ContactID = (string)acme["ContactID"], Name = "Acme Trading" }, Date = "2024-03-06T00:00:00", Status = "AUTHORISED", Total = 30m });
            var allocate = new AllocatePayments { ConnectionPointer = Pointer(SignedIn), OutputFile = new QuaberiaObject(QuaberiaObjectType.StaticValue, (string)NewFile("AllocatePayments", "allocations.xml").Value) };

            var run = WorkflowHost.SaveAndRun("xero-allocate-payments", null, allocate);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "Acme Trading CN-0001 INV-0001 100", "Acme Trading CN-0001 INV-0003 20", "Acme Trading RECEIVE-OVERPAYMENT INV-0003 30", "Bolt Supplies CN-0002 INV-0002 50" },
                Records(new QuaberiaObject(QuaberiaObjectType.FileValue, (string)allocate.OutputFile.Value)).Select(a => $"{a.Value("ContactName")} {a.Value("CreditNote/Number") ?? (a.Value("Overpayment/Type") == "ReceiveOverpayment" ? "RECEIVE-OVERPAYMENT" : "?")} {a.Value("Invoice/Number")} {decimal.Parse(a.Value("Amount")):0}"));
            Assert.Equal(new[] { "INV-0001 PAID 0", "INV-0002 PAID 0", "INV-0003 AUTHORISED 10", "INV-0004 DRAFT 70" }, xero.Store["Invoices"].OrderBy(i => (string)i["InvoiceNumber"]).Select(i => $"{i["InvoiceNumber"]} {i["Status"]} {(decimal)i["AmountDue"]:0}"));
            Assert.Equal(new[] { "PAID 0", "PAID 0" }, xero.Store["CreditNotes"].Select(c => $"{c["Status"]} {(decimal)c["RemainingCredit"]:0}"));
            Assert.Equal(0m, (decimal)xero.Store["Overpayments"].Single()["RemainingCredit"]);
            Assert.Equal(4, xero.Store["Allocations"].Count);

            allocate.DateFrom = new QuaberiaObject(QuaberiaObjectType.StaticValue, "not a date");
            run = WorkflowHost.SaveAndRun("xero-allocate-payments-bad-date", null, allocate);
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e == "The 'Date From' value 'not a date' could not be parsed as a date");

            // Date From after Date To, or neither credits nor overpayments to allocate, ends Fail as well.
            allocate.DateFrom = new QuaberiaObject(QuaberiaObjectType.StaticValue, "2024-03-10");
            allocate.DateTo = new QuaberiaObject(QuaberiaObjectType.StaticValue, "2024-03-01");
            Assert.Equal(ResultCode.Fail, WorkflowHost.SaveAndRun("xero-allocate-payments-dates-reversed", null, allocate).Workflow.Tasks[0].LastResult);
            allocate.DateFrom = allocate.DateTo = new QuaberiaObject(QuaberiaObjectType.StaticValue, "");
            allocate.AllocateCredits = allocate.AllocateReceiveMoneyOverpayments = false;
            Assert.Equal(ResultCode.Fail, WorkflowHost.SaveAndRun("xero-allocate-payments-nothing-to-allocate", null, allocate).Workflow.Tasks[0].LastResult);
            Assert.Equal(4, xero.Store["Allocations"].Count);
        }
    }
}
