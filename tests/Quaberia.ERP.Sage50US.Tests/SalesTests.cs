using System;
using System.IO;
using System.Linq;
using Quaberia.Core.Objects;
using Quaberia.ERP.Sage50US.Objects;
using Quaberia.ERP.Sage50US.Tasks;
using Quaberia.Tests.Shared;
using Xunit;
using static Quaberia.ERP.Sage50US.Tests.TestCompany;
using static Quaberia.Tests.Shared.TestFiles;

namespace Quaberia.ERP.Sage50US.Tests
{
    /// <summary>Sales invoices, sales orders and quotes: imported for known customers and items, one for an unknown customer, and exported back.</summary>
    public class SalesTests
    {
        public SalesTests()
        {
            Connection.ToString();
        }

        static T Line<T>(string item, decimal quantity) where T : Line, new() => new T { InventoryItemReference = item, Quantity = quantity, UnitPrice = item == "GADGET" ? 40m : 12.5m };

        static (string Folder, QuaberiaObject Input, QuaberiaObject Ok, QuaberiaObject Fail) Files<T>(string name, params T[] records)
        {
            var folder = Input(name, records);
            return (folder, FileValue(Path.Combine(folder, "input.xml")), FileValue(Path.Combine(folder, "ok.xml")), FileValue(Path.Combine(folder, "fail.xml")));
        }

        static SalesInvoice Invoice(string reference, string customer, params SalesInvoiceLine[] lines)
        {
            var invoice = new SalesInvoice { ReferenceNumber = reference, CustomerReference = customer, Date = new DateTime(2026, 3, 2), ExternalId = "inv-" + reference };
            invoice.SalesInvoiceLines.AddRange(lines);
            return invoice;
        }

        [Fact]
        public void SalesInvoicesAreImportedAndExported()
        {
            var files = Files("import-invoices", Invoice("INV-100", "CUST1", Line<SalesInvoiceLine>("WIDGET", 2), Line<SalesInvoiceLine>("GADGET", 1)),
                Invoice("INV-101", "CUST2", Line<SalesInvoiceLine>("WIDGET", 4)), Invoice("INV-102", "NOSUCH", Line<SalesInvoiceLine>("WIDGET", 1)));
            var import = new ImportSalesInvoices { ConnectionPointer = Connection, AutoCreateCustomers = false, InputFile = files.Input, SuccessFile = files.Ok, FailFile = files.Fail };

            Run("import-invoices", import);

            var invoices = All(c => c.Factories.SalesInvoiceFactory.List()).ToDictionary(i => i.ReferenceNumber);
            Assert.Equal(65m, invoices["INV-100"].Amount);
            Assert.Equal(50m, invoices["INV-101"].SalesLines.Single().Amount);
            Assert.False(invoices.ContainsKey("INV-102"));
            Assert.Equal(new[] { "INV-100", "INV-101" }, Output<SalesInvoice>(Path.Combine(files.Folder, "ok.xml")).Select(i => i.ReferenceNumber));
            Assert.Contains(Output<SalesInvoice>(Path.Combine(files.Folder, "fail.xml")).Single().ImportMessages, m => m.Field == "Customer");

            var file = Path.Combine(WorkflowHost.NewFolder("export-invoices"), "invoices.xml");
            Run("export-invoices", new ExportSalesInvoices { ConnectionPointer = Connection, OutputFile = FileValue(file), ExportType = ExportTypeEnum.All });

            var exported = Output<SalesInvoice>(file).ToDictionary(i => i.ReferenceNumber);
            Assert.Equal("CUST1", exported["INV-100"].CustomerReference);
            Assert.Equal(new[] { "WIDGET", "GADGET" }, exported["INV-100"].SalesInvoiceLines.Select(l => l.InventoryItemReference));
            Assert.Equal(50m, exported["INV-101"].Amount);
        }

        [Fact]
        public void SalesOrdersAreImportedAndExported()
        {
            var orders = new[] { ("SO-1", "CUST1", "WIDGET", 3m), ("SO-2", "CUST2", "GADGET", 2m), ("SO-3", "NOSUCH", "WIDGET", 1m) }.Select(o =>
            {
                var order = new SalesOrder { ReferenceNumber = o.Item1, CustomerReference = o.Item2, Date = new DateTime(2026, 3, 3) };
                order.SalesOrderLines.Add(Line<SalesOrderLine>(o.Item3, o.Item4));
                return order;
            }).ToArray();
            var files = Files("import-orders", orders);

            Run("import-orders", new ImportSalesOrders { ConnectionPointer = Connection, AutoCreateCustomers = false, InputFile = files.Input, SuccessFile = files.Ok, FailFile = files.Fail });

            var saved = All(c => c.Factories.SalesOrderFactory.List()).ToDictionary(o => o.ReferenceNumber);
            Assert.Equal(37.5m, saved["SO-1"].Amount);
            Assert.Equal(80m, saved["SO-2"].Amount);
            Assert.False(saved.ContainsKey("SO-3"));
            Assert.Equal("SO-3", Output<SalesOrder>(Path.Combine(files.Folder, "fail.xml")).Single().ReferenceNumber);

            var file = Path.Combine(WorkflowHost.NewFolder("export-orders"), "orders.xml");
            Run("export-orders", new ExportSalesOrders { ConnectionPointer = Connection, OutputFile = FileValue(file), ExportType = ExportTypeEnum.All });

            var exported = Output<SalesOrder>(file).ToDictionary(o => o.ReferenceNumber);
            Assert.Equal("CUST2", exported["SO-2"].CustomerReference);
            Assert.Equal(3m, exported["SO-1"].SalesOrderLines.Single().Quantity);
        }

        [Fact]
        public void QuotesAreImportedAndExported()
        {
            var quotes = new[] { ("Q-1", "CUST1", "GADGET", 1m), ("Q-2", "CUST2", "WIDGET", 10m), ("Q-3", "CUST1", "NOSUCHITEM", 1m) }.Select(q =>
            {
                var quote = new Quote { ReferenceNumber = q.Item1, CustomerReference = q.Item2, Date = new DateTime(2026, 3, 4), GoodThroughDate = new DateTime(2026, 4, 4) };
                quote.QuoteLines.Add(Line<QuoteLine>(q.Item3, q.Item4));
                return quote;
            }).ToArray();
            var files = Files("import-quotes", quotes);

            Run("import-quotes", new ImportQuotes { ConnectionPointer = Connection, InputFile = files.Input, SuccessFile = files.Ok, FailFile = files.Fail });

            var saved = All(c => c.Factories.QuoteFactory.List()).ToDictionary(q => q.ReferenceNumber);
            Assert.Equal(40m, saved["Q-1"].Amount);
            Assert.Equal(125m, saved["Q-2"].Amount);
            Assert.False(saved.ContainsKey("Q-3"));
            Assert.Equal("Q-3", Output<Quote>(Path.Combine(files.Folder, "fail.xml")).Single().ReferenceNumber);

            var file = Path.Combine(WorkflowHost.NewFolder("export-quotes"), "quotes.xml");
            Run("export-quotes", new ExportQuotes { ConnectionPointer = Connection, OutputFile = FileValue(file), ExportType = ExportTypeEnum.All });

            var exported = Output<Quote>(file).ToDictionary(q => q.ReferenceNumber);
            Assert.Equal("CUST1", exported["Q-1"].CustomerReference);
            Assert.Equal(new DateTime(2026, 4, 4), exported["Q-1"].GoodThroughDate);
            Assert.Equal(new[] { "WIDGET" }, exported["Q-2"].QuoteLines.Select(l => l.InventoryItemReference));
        }
    }
}
