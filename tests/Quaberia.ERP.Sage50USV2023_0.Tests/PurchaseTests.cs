using System;
using System.IO;
using System.Linq;
using Quaberia.ERP.Sage50USV2023_0.Objects;
using Quaberia.ERP.Sage50USV2023_0.Tasks;
using Quaberia.Tests.Shared;
using Xunit;
using ExportTypeEnum = Quaberia.Core.Objects.ExportTypeEnum;
using static Quaberia.ERP.Sage50US.Tests.TestCompany;
using static Quaberia.ERP.Sage50USV2023_0.Tests.SalesTests;
using static Quaberia.Tests.Shared.TestFiles;

namespace Quaberia.ERP.Sage50USV2023_0.Tests
{
    /// <summary>Purchase orders, and purchase invoices that bill goods and receive an order's lines: imported (one for an unknown vendor each) and exported back.</summary>
    public class PurchaseTests
    {
        public PurchaseTests()
        {
            Connection.ToString();
        }

        static T Line<T>(string item, decimal quantity) where T : Line, new()
        {
            var line = SalesTests.Line<T>(item, quantity);
            line.AccountReference = "12000";
            return line;
        }

        [Fact]
        public void PurchaseOrdersAndInvoicesAreImportedAndExported()
        {
            var orders = new[] { ("V23-PO-1", "VEND1", "WIDGET", 10m), ("V23-PO-2", "VEND2", "GADGET", 5m), ("V23-PO-3", "NOSUCH", "WIDGET", 1m) }.Select(o =>
            {
                var order = new PurchaseOrder { ReferenceNumber = o.Item1, VendorReference = o.Item2, Date = new DateTime(2026, 4, 9), ExternalId = "v23-" + o.Item1 };
                order.PurchaseOrderLines.Add(Line<PurchaseOrderLine>(o.Item3, o.Item4));
                return order;
            }).ToArray();
            var files = Files("v2023-import-purchase-orders", orders);

            Run("v2023-import-purchase-orders", new ImportPurchaseOrders { ConnectionPointer = Connection, InputFile = files.Input, SuccessFile = files.Ok, FailFile = files.Fail });

            var saved = All(c => c.Factories.PurchaseOrderFactory.List()).ToDictionary(o => o.ReferenceNumber);
            Assert.Equal(125m, saved["V23-PO-1"].Amount);
            Assert.Equal(200m, saved["V23-PO-2"].Amount);
            Assert.False(saved.ContainsKey("V23-PO-3"));
            Assert.Equal("V23-PO-3", Output<PurchaseOrder>(Path.Combine(files.Folder, "fail.xml")).Single().ReferenceNumber);

            var billed = new PurchaseInvoice { ReferenceNumber = "V23-PI-1", VendorReference = "VEND2", Date = new DateTime(2026, 4, 10), ExternalId = "v23-pi-1" };
            billed.PurchaseInvoiceLines.Add(Line<PurchaseInvoiceLine>("GADGET", 2));
            var received = new PurchaseInvoice { ReferenceNumber = "V23-PI-2", VendorReference = "VEND1", Date = new DateTime(2026, 4, 10), ExternalId = "v23-pi-2" };
            received.PurchaseInvoiceOrderLines.PurchaseOrderReferenceNumber = "V23-PO-1";
            received.PurchaseInvoiceOrderLines.List.Add(new PurchaseInvoiceOrderLine { InventoryItemReference = "WIDGET", Quantity = 4 });
            var unknown = new PurchaseInvoice { ReferenceNumber = "V23-PI-3", VendorReference = "NOSUCH", Date = new DateTime(2026, 4, 10) };
            unknown.PurchaseInvoiceLines.Add(Line<PurchaseInvoiceLine>("WIDGET", 1));
            files = Files("v2023-import-purchase-invoices", billed, received, unknown);

            Run("v2023-import-purchase-invoices", new ImportPurchaseInvoices { ConnectionPointer = Connection, InputFile = files.Input, SuccessFile = files.Ok, FailFile = files.Fail });

            var invoices = All(c => c.Factories.PurchaseInvoiceFactory.List()).ToDictionary(i => i.ReferenceNumber);
            Assert.Equal(80m, invoices["V23-PI-1"].Amount);
            Assert.Equal(4m, invoices["V23-PI-2"].PurchaseOrderLines.Single().Quantity);
            Assert.Equal(saved["V23-PO-1"].PurchaseOrderLines.Single().Key.Guid, invoices["V23-PI-2"].PurchaseOrderLines.Single().PurchaseOrderLineReference.Guid);
            Assert.False(invoices.ContainsKey("V23-PI-3"));
            Assert.Equal("V23-PI-3", Output<PurchaseInvoice>(Path.Combine(files.Folder, "fail.xml")).Single().ReferenceNumber);

            var exportedOrders = Output<PurchaseOrder>(Export("v2023-export-purchase-orders", () => new ExportPurchaseOrders { ConnectionPointer = Connection })).ToDictionary(o => o.ReferenceNumber);
            Assert.Equal("VEND2", exportedOrders["V23-PO-2"].VendorReference);
            Assert.Equal(10m, exportedOrders["V23-PO-1"].PurchaseOrderLines.Single().Quantity);
            Assert.Equal(4m, exportedOrders["V23-PO-1"].PurchaseOrderLines.Single().QuantityReceived);

            var exportedInvoices = Output<PurchaseInvoice>(Export("v2023-export-purchase-invoices", () => new ExportPurchaseInvoices { ConnectionPointer = Connection })).ToDictionary(i => i.ReferenceNumber);
            Assert.Equal("GADGET", exportedInvoices["V23-PI-1"].PurchaseInvoiceLines.Single().InventoryItemReference);
            Assert.Equal("V23-PO-1", exportedInvoices["V23-PI-2"].PurchaseInvoiceOrderLines.PurchaseOrderReferenceNumber);
        }
    }
}
