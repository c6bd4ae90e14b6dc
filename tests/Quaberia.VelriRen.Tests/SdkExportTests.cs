using System;
using System.Linq;
using Quaberia.Core.Connections;
using Quaberia.Core.Objects;
using Quaberia.Database.SqlBuilder.Objects;
using Quaberia.Tests.Shared;
using Quaberia.VelriRen.Objects;
using VelriRenApi;
using Xunit;
using static Quaberia.VelriRen.Tests.VelriRenSite;
using ExportTypeEnum = Quaberia.VelriRen.Settings.ExportTypeEnum;
using ComparisonEnum = Quaberia.Database.SqlBuilder.Enums.ComparisonEnum;

namespace Quaberia.VelriRen.Tests
{
    /// <summary>The exports on DorteRen's SOAP API clients (BaseDorteRenDownload), against the stand-in's SOAP APIs.</summary>
    public class SdkExportTests
    {
        static WhereClause Condition(string field, ComparisonEnum comparison, QuaberiaObject value, bool literal = false)
        {
            var clause = new WhereClause();
            clause.Where.Add(new Where { FieldName = field, Comparison = comparison, Value = value, LiteralValue = literal });
            return clause;
        }

        [Fact]
        public void ExportPurchaseOrdersTakesThoseModifiedSinceTheLastRunWithTheirLinesFiltersByConditionsAndAWrongLoginIsRefused()
        {
            var site = Start();
            var vendor = new { Id = 5, CompanyIdentifier = "SUP", Name = "Supplies Ltd" };
            site.AddRecord(VelriRenStandIn.PurchaseOrders, new { PoNumber = "PO-1", VendorCompany = vendor, Total = 80m, IsClosed = false }, "2024-01-01T09:00:00");
            site.AddRecord(VelriRenStandIn.PurchaseOrders, new
            {
                PoNumber = "PO-2", VendorCompany = vendor, PurchaseDate = "2024-03-01T00:00:00", Total = 125.5m, IsClosed = false,
                LineItems = new[] { new { Id = 1, LineNumber = 1, Description = "Paper", Quantity = 10, UnitCost = 2.5m }, new { Id = 2, LineNumber = 2, Description = "Toner", Quantity = 2, UnitCost = 50.25m } }
            }, "2024-03-01T10:00:00");
            site.AddRecord(VelriRenStandIn.PurchaseOrders, new { PoNumber = "PO-3", VendorCompany = vendor, Total = 40m, IsClosed = true }, "2024-03-02T11:30:00");
            var export = new DownloadPurchaseOrdersTask { ConnectionPointer = new ConnectionPointer<VelriRenIntegratorSDKConnection>(Sdk), OutputFile = NewFile("DownloadPurchaseOrders", "orders.xml") };
            export.ExportSetting.DateTimeModified = new DateTime(2024, 2, 1);

            var run = WorkflowHost.SaveAndRun("velriren-download-purchase-orders", null, export);

            Assert.True(run.Workflow.Tasks[0].LastResult == ResultCode.Success, run.Log.All);
            var orders = Records(export.OutputFile);
            Assert.Equal(new[] { "PO-2", "PO-3" }, orders.Select(o => o.Value("PoNumber")));
            Assert.Equal("Supplies Ltd", orders[0].Element("VendorCompany").Value("Name"));
            Assert.Equal(new[] { "Paper", "Toner" }, orders[0].Element("LineItems").Elements().Select(l => l.Value("Description")));
            Assert.Equal("50.25", orders[0].Element("LineItems").Elements().Last().Value("UnitCost"));
            Assert.Equal(new DateTime(2024, 3, 2, 11, 30, 1), ((DownloadPurchaseOrdersTask)run.Workflow.Tasks[0]).ExportSetting.DateTimeModified);
            site.AddRecord(VelriRenStandIn.PurchaseOrders, new { PoNumber = "PO-4", VendorCompany = vendor, Total = 45m, IsClosed = false }, "2024-03-02T11:30:01");
            export.ExportSetting.DateTimeModified = ((DownloadPurchaseOrdersTask)run.Workflow.Tasks[0]).ExportSetting.DateTimeModified;
            run = WorkflowHost.SaveAndRun("velriren-download-purchase-orders-next", null, export);
            Assert.Equal(new[] { "PO-4" }, Records(export.OutputFile).Select(o => o.Value("PoNumber")));

            export.ExportSetting.ExportType = ExportTypeEnum.All;
            export.VelriRenQuerySettings.Conditions.Add(Condition("Total", ComparisonEnum.GreaterThan, "50", literal: true));
            run = WorkflowHost.SaveAndRun("velriren-download-purchase-orders-total", null, export);
            Assert.Equal(new[] { "PO-1", "PO-2" }, Records(export.OutputFile).Select(o => o.Value("PoNumber")));
            export.VelriRenQuerySettings.Conditions[0].Where[0].Value = "12.5";
            run = WorkflowHost.SaveAndRun("velriren-download-purchase-orders-decimal", null, export);
            Assert.True(run.Workflow.Tasks[0].LastResult == ResultCode.Success, run.Log.All);
            Assert.Equal(new[] { "PO-1", "PO-2", "PO-3", "PO-4" }, Records(export.OutputFile).Select(o => o.Value("PoNumber")));

            export.ConnectionPointer = new ConnectionPointer<VelriRenIntegratorSDKConnection>(WrongLogin);
            run = WorkflowHost.SaveAndRun("velriren-download-purchase-orders-refused", null, export);
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("Integrator Login Username or Password is incorrect"));
        }

        [Fact]
        public void ExportInvoicesTakesTheOpenOrAllInvoicesWithTheirCompanyAndAConditionTheServiceRejectsFails()
        {
            var site = Start();
            var acme = new { Id = 7, CompanyIdentifier = "ACME", CompanyName = "Acme Ltd" };
            site.AddRecord(VelriRenStandIn.Invoices, new { InvoiceNumber = "INV-1", Company = acme, InvoiceAmount = 120m, Closed = false, DueDate = "2024-04-01T00:00:00" }, "2024-03-01T10:00:00");
            site.AddRecord(VelriRenStandIn.Invoices, new { InvoiceNumber = "INV-2", Company = acme, InvoiceAmount = 30m, Closed = true }, "2024-03-02T10:00:00");
            site.AddRecord(VelriRenStandIn.Invoices, new { InvoiceNumber = "INV-3", Company = acme, InvoiceAmount = 55m, Closed = false }, "2024-03-03T10:00:00");
            var export = new DownloadInvoicesTask { ConnectionPointer = new ConnectionPointer<VelriRenIntegratorSDKConnection>(Sdk), OutputFile = NewFile("DownloadInvoices", "invoices.xml"), IsOpen = true };
            export.ExportSetting.ExportType = ExportTypeEnum.All;

            var run = WorkflowHost.SaveAndRun("velriren-download-invoices", null, export);

            Assert.True(run.Workflow.Tasks[0].LastResult == ResultCode.Success, run.Log.All);
            var invoices = Records(export.OutputFile);
            Assert.Equal(new[] { "INV-1", "INV-3" }, invoices.Select(i => i.Value("InvoiceNumber")));
            Assert.Equal("Acme Ltd", invoices[0].Element("Company").Value("CompanyName"));
            Assert.Equal("120", invoices[0].Value("InvoiceAmount"));

            export.IsOpen = null;
            export.VelriRenQuerySettings.Conditions.Add(Condition("InvoiceAmount", ComparisonEnum.LessThan, "100", literal: true));
            run = WorkflowHost.SaveAndRun("velriren-download-invoices-small", null, export);
            Assert.Equal(new[] { "INV-2", "INV-3" }, Records(export.OutputFile).Select(i => i.Value("InvoiceNumber")));

            export.VelriRenQuerySettings.Conditions[0].Where[0].Value = "100 and (";
            run = WorkflowHost.SaveAndRun("velriren-download-invoices-rejected", null, export);
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("Query Settings you are providing are valid"));
        }
    }
}
