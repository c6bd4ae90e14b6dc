using System.IO;
using System.Linq;
using System.Xml.Linq;
using Quaberia.Core;
using Quaberia.Core.Connections;
using Quaberia.Core.Extensions;
using Quaberia.Core.Helpers;
using Quaberia.Core.Objects;
using Quaberia.Tests.Shared;
using Quaberia.VelriRen.Objects;
using Xunit;
using static Quaberia.VelriRen.Tests.VelriRenSite;

namespace Quaberia.VelriRen.Tests
{
    public class AccountingInterfaceTests
    {
        /// <summary>Saves the task as a workflow holding the batch id variable (as Get Batch leaves it) and runs it.</summary>
        static (Workflow Workflow, MemoryLog Log) Run(BaseVelriRenTask task, VelriRenCompany connection, string batchId = null)
        {
            task.ConnectionPointer = new ConnectionPointer<VelriRenCompany>(connection);
            WorkflowHost.Init();
            var workflow = new Workflow { Name = "velriren-" + task.GetType().Name, UseMutex = false };
            workflow.Tasks.Add(task);
            if (batchId != null)
            {
                workflow.Variables.Upsert(Consts.BATCH_ID, batchId, false);
            }
            var path = Path.Combine(RunTime.WorkflowDirectory, workflow.Name + ".wkf");
            SerializeHelper.Serialize(path, workflow);
            return WorkflowHost.Run(path);
        }

        [Fact]
        public void PostAndRecreateBatchBatchTheEntriesNamedAndRecreateTheChosenOnesAndRefuseUnknownBatchesEntriesAndAWrongPassword()
        {
            var site = Start();
            var inv1 = site.AddGlEntry("Invoice", "INV-1", 120m, "2024-03-01");
            var inv2 = site.AddGlEntry("Invoice", "INV-2", 30m, "2024-03-02");
            var taxi = site.AddGlEntry("Expense", "EXP-1", 12m, "2024-03-02");
            site.AddGlEntry("Invoice", "INV-3", 55m, "2024-03-03");

            var post = new PostBatchTask { OutputFile = NewFile("PostBatch", "batch.xml"), GlEntryIds = new QuaberiaObject(QuaberiaObjectType.StaticValue, inv1["RecID"] + "," + inv2["RecID"] + "," + taxi["RecID"]) };
            var run = Run(post, Accounting, "B-7");

            Assert.True(run.Workflow.Tasks[0].LastResult == ResultCode.Success, run.Log.All);
            Assert.Equal(new[] { "B-7", "B-7", "B-7", null }, site.Store[VelriRenApi.VelriRenStandIn.GlEntries].Select(e => (string)e["BatchID"]));
            Assert.Equal(new[] { "INV-1", "INV-2", "EXP-1" }, XElement.Load((string)post.OutputFile.Value).Descendants("GLEntry").Select(e => (string)e.Attribute("DocumentNumber")));

            run = Run(post, Accounting, "B-8");
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("are not unposted entries"));

            var recreate = new ReCreateBatchTask { OutputFile = NewFile("ReCreateBatch", "batch.xml"), GLBatchId = new QuaberiaObject(QuaberiaObjectType.StaticValue, "B-7"), ExcludedInvoiceRecId = new QuaberiaObject(QuaberiaObjectType.StaticValue, inv2["RecID"].ToString()) };
            run = Run(recreate, Accounting);
            Assert.True(run.Workflow.Tasks[0].LastResult == ResultCode.Success, run.Log.All);
            Assert.Equal(new[] { "INV-1" }, XElement.Load((string)recreate.OutputFile.Value).Descendants("GLEntry").Select(e => (string)e.Attribute("DocumentNumber")));
            recreate.ExportExpenses = true;
            recreate.ThruDateQuaberiaObject = new QuaberiaObject(QuaberiaObjectType.StaticValue, "2024-03-01");
            run = Run(recreate, Accounting);
            Assert.Equal(new[] { "INV-1" }, XElement.Load((string)recreate.OutputFile.Value).Descendants("GLEntry").Select(e => (string)e.Attribute("DocumentNumber")));

            recreate.GLBatchId = new QuaberiaObject(QuaberiaObjectType.StaticValue, "B-99");
            run = Run(recreate, Accounting);
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("The GL batch B-99 was not found."));

            run = Run(new PostBatchTask { OutputFile = NewFile("PostBatch", "refused.xml") }, WrongPassword, "B-9");
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("The login details are not valid."));
            Assert.Null((string)site.Store[VelriRenApi.VelriRenStandIn.GlEntries][3]["BatchID"]);
        }

        [Fact]
        public void ExportAccountingBatchBatchesTheUnpostedEntriesOfTheChosenTypesUpToTheThruDate()
        {
            var site = Start();
            site.AddGlEntry("Invoice", "INV-1", 120m, "2024-03-01");
            site.AddGlEntry("Expense", "EXP-1", 12m, "2024-03-02");
            site.AddGlEntry("Invoice", "INV-2", 30m, "2024-03-02");
            site.AddGlEntry("Invoice", "INV-3", 55m, "2024-03-09");
            var export = new GetBatchTask { OutputFile = NewFile("GetBatch", "batch.xml"), ThruDateQuaberiaObject = new QuaberiaObject(QuaberiaObjectType.StaticValue, "2024-03-05") };

            var run = Run(export, Accounting);

            Assert.True(run.Workflow.Tasks[0].LastResult == ResultCode.Success, run.Log.All);
            var batch = run.Workflow.Variables.Search(Consts.BATCH_ID);
            Assert.Equal(new[] { batch, null, batch, null }, site.Store[VelriRenApi.VelriRenStandIn.GlEntries].Select(e => (string)e["BatchID"]));
            Assert.Equal(new[] { "INV-1", "INV-2" }, XElement.Load((string)export.OutputFile.Value).Descendants("GLEntry").Select(e => (string)e.Attribute("DocumentNumber")));
        }

        [Fact]
        public void UpdateInvoicePaymentsRecordsEachPaymentOnItsInvoiceAndFailsThoseForUnknownInvoicesOrNegativeAmounts()
        {
            var site = Start();
            var inv1 = site.AddGlEntry("Invoice", "INV-1", 120m, "2024-03-01");
            var inv2 = site.AddGlEntry("Invoice", "INV-2", 30m, "2024-03-02");
            var update = new UpdateInvoicePayments
            {
                Input = NewFile("UpdateInvoicePayments", "payments.xml", "<ArrayOfUpdateInvoicePayment>" +
                    "<UpdateInvoicePayment><InvoiceNumber>INV-1</InvoiceNumber><PaidAmount>40.5</PaidAmount><DatePaid>2024-03-05T00:00:00</DatePaid></UpdateInvoicePayment>" +
                    "<UpdateInvoicePayment><InvoiceNumber>INV-2</InvoiceNumber><PaidAmount>30</PaidAmount><DatePaid>2024-03-06T00:00:00</DatePaid></UpdateInvoicePayment>" +
                    "<UpdateInvoicePayment><InvoiceNumber>INV-9</InvoiceNumber><PaidAmount>5</PaidAmount></UpdateInvoicePayment>" +
                    "<UpdateInvoicePayment><InvoiceNumber>INV-1</InvoiceNumber><PaidAmount>-1</PaidAmount></UpdateInvoicePayment></ArrayOfUpdateInvoicePayment>"),
                SuccessFile = NewFile("UpdateInvoicePayments", "success.xml"),
                FailFile = NewFile("UpdateInvoicePayments", "fail.xml")
            };

            var run = Run(update, Accounting);

            Assert.True(run.Workflow.Tasks[0].LastResult == ResultCode.Success, run.Log.All);
            Assert.Equal("40.50|2024-03-05", string.Join(",", inv1["Payments"].Select(p => (decimal)p["PaidAmount"] + "|" + (string)p["DatePaid"])).Replace("40.5|", "40.50|"));
            Assert.Equal(30m, (decimal)inv2["Payments"].Single()["PaidAmount"]);
            Assert.Equal(new[] { "INV-1", "INV-2" }, XElement.Load((string)update.SuccessFile.Value).Elements().Select(p => (string)p.Element("InvoiceNumber")));
            var failed = XElement.Load((string)update.FailFile.Value).Elements().ToArray();
            Assert.Equal(new[] { "Invoice INV-9 was not found.", "The PaidAmount cannot be negative" }, failed.Select(p => (string)p.Element("ErrorMessage")));
            Assert.Equal(2, run.Workflow.Tasks[0].ErrorCount);

            update.FailFile = NewFile("UpdateInvoicePayments", "refused.xml");
            run = Run(update, WrongPassword);
            Assert.Equal(4, run.Workflow.Tasks[0].ErrorCount);
            Assert.Equal("The login details are not valid.", (string)XElement.Load((string)update.FailFile.Value).Elements().First().Element("ErrorMessage"));
            Assert.Single(inv2["Payments"]);
        }

        [Fact]
        public void UpdateInvoicePaymentsSendsTheAmountWithADotAndTheInvoiceNumberAsWrittenOnACommaDecimalMachine()
        {
            var site = Start();
            var invoice = site.AddGlEntry("Invoice", "FAC-M\u00fcller-1", 120m, "2024-03-01");
            var update = new UpdateInvoicePayments
            {
                Input = NewFile("UpdateInvoicePayments", "payments.xml", "<ArrayOfUpdateInvoicePayment>" +
                    "<UpdateInvoicePayment><InvoiceNumber>FAC-M\u00fcller-1</InvoiceNumber><PaidAmount>40.5</PaidAmount><DatePaid>2024-03-05T00:00:00</DatePaid></UpdateInvoicePayment></ArrayOfUpdateInvoicePayment>"),
                SuccessFile = NewFile("UpdateInvoicePayments", "success.xml"),
                FailFile = NewFile("UpdateInvoicePayments", "fail.xml")
            };
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                var run = Run(update, Accounting);
                Assert.Equal(0, run.Workflow.Tasks[0].ErrorCount);
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
            Assert.Equal(40.5m, (decimal)invoice["Payments"].Single()["PaidAmount"]);
        }
    }
}
