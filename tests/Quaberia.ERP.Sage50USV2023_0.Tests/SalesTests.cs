using System;
using System.IO;
using System.Linq;
using Quaberia.Core.Objects;
using Quaberia.ERP.Sage50USV2023_0.Objects;
using Quaberia.ERP.Sage50USV2023_0.Tasks;
using Quaberia.Tests.Shared;
using Xunit;
using ExportTypeEnum = Quaberia.Core.Objects.ExportTypeEnum;
using static Quaberia.ERP.Sage50US.Tests.TestCompany;
using static Quaberia.Tests.Shared.TestFiles;

namespace Quaberia.ERP.Sage50USV2023_0.Tests
{
    /// <summary>Sales invoices, sales orders and quotes: imported for known customers and items, one for an unknown customer, and exported back.</summary>
    public class SalesTests
    {
        public SalesTests()
        {
            Connection.ToString();
        }

        internal static T Line<T>(string item, decimal quantity) where T : Line, new() => new T { InventoryItemReference = item, Quantity = quantity, UnitPrice = item == "GADGET" ? 40m : 12.5m };

        internal static (string Folder, QuaberiaObject Input, QuaberiaObject Ok, QuaberiaObject Fail) Files<T>(string name, params T[] records)
        {
            var folder = Input(name, records);
            return (folder, FileValue(Path.Combine(folder, "input.xml")), FileValue(Path.Combine(folder, "ok.xml")), FileValue(Path.Combine(folder, "fail.xml")));
        }

        /// <summary>Runs the export of every record and gives its file; then runs it again with a filter that names no field, which the task rejects.</summary>
        internal static string Export(string name, Func<BaseSdkExport> create)
        {
            var file = Path.Combine(WorkflowHost.NewFolder(name), "out.xml");
            var task = create();
            task.OutputFile = FileValue(file);
            task.ExportType = ExportTypeEnum.All;
            Run(name, task);

            var rejected = create();
            rejected.OutputFile = FileValue(file + ".rejected");
            rejected.Filters.Filters.Add(new Lookups.FieldFilter { Value = "CUST1" });
            Assert.Contains(Run(name + "-rejected", rejected).Errors, e => e.Contains("A field name must be specified."));
            return file;
        }

        [Fact]
        public void SalesInvoicesAreImportedAndExported()
        {
            SalesInvoice Invoice(string reference, string customer, params SalesInvoiceLine[] lines)
            {
                var invoice = new SalesInvoice { ReferenceNumber = reference, CustomerReference = customer, Date = new DateTime(2026, 4, 2), ExternalId = "v23-" + reference };
                invoice.SalesInvoiceLines.AddRange(lines);
                return invoice;
            }
            var files = Files("v2023-import-invoices", Invoice("V23-INV-1", "CUST1", Line<SalesInvoiceLine>("WIDGET", 2), Line<SalesInvoiceLine>("GADGET", 1)),
                Invoice("V23-INV-2", "CUST2", Line<SalesInvoiceLine>("WIDGET", 4)), Invoice("V23-INV-3", "NOSUCH", Line<SalesInvoiceLine>("WIDGET", 1)));

            Run("v2023-import-invoices", new ImportSalesInvoices { ConnectionPointer = Connection, AutoCreateCustomers = false, InputFile = files.Input, SuccessFile = files.Ok, FailFile = files.Fail });

            var invoices = All(c => c.Factories.SalesInvoiceFactory.List()).ToDictionary(i => i.ReferenceNumber);
            Assert.Equal(65m, invoices["V23-INV-1"].Amount);
            Assert.Equal(50m, invoices["V23-INV-2"].Amount);
            Assert.False(invoices.ContainsKey("V23-INV-3"));
            Assert.Equal(new[] { "V23-INV-1", "V23-INV-2" }, Output<SalesInvoice>(Path.Combine(files.Folder, "ok.xml")).Select(i => i.ReferenceNumber));
            Assert.Equal("V23-INV-3", Output<SalesInvoice>(Path.Combine(files.Folder, "fail.xml")).Single().ReferenceNumber);

            var exported = Output<SalesInvoice>(Export("v2023-export-invoices", () => new ExportSalesInvoices { ConnectionPointer = Connection })).ToDictionary(i => i.ReferenceNumber);
            Assert.Equal("CUST1", exported["V23-INV-1"].CustomerReference);
            Assert.Equal(new[] { "WIDGET", "GADGET" }, exported["V23-INV-1"].SalesInvoiceLines.Select(l => l.InventoryItemReference));
            Assert.Equal(50m, exported["V23-INV-2"].Amount);
        }

        [Fact]
        public void SalesOrdersAreImportedAndExported()
        {
            var orders = new[] { ("V23-SO-1", "CUST1", "WIDGET", 3m), ("V23-SO-2", "CUST2", "GADGET", 2m), ("V23-SO-3", "NOSUCH", "WIDGET", 1m) }.Select(o =>
            {
                var order = new SalesOrder { ReferenceNumber = o.Item1, CustomerReference = o.Item2, Date = new DateTime(2026, 4, 3), ExternalId = "v23-" + o.Item1 };
                order.SalesOrderLines.Add(Line<SalesOrderLine>(o.Item3, o.Item4));
                return order;
            }).ToArray();
            var files = Files("v2023-import-orders", orders);

            Run("v2023-import-orders", new ImportSalesOrders { ConnectionPointer = Connection, AutoCreateCustomers = false, InputFile = files.Input, SuccessFile = files.Ok, FailFile = files.Fail });

            var saved = All(c => c.Factories.SalesOrderFactory.List()).ToDictionary(o => o.ReferenceNumber);
            Assert.Equal(37.5m, saved["V23-SO-1"].Amount);
            Assert.Equal(80m, saved["V23-SO-2"].Amount);
            Assert.False(saved.ContainsKey("V23-SO-3"));
            Assert.Equal("V23-SO-3", Output<SalesOrder>(Path.Combine(files.Folder, "fail.xml")).Single().ReferenceNumber);

            var exported = Output<SalesOrder>(Export("v2023-export-orders", () => new ExportSalesOrders { ConnectionPointer = Connection })).ToDictionary(o => o.ReferenceNumber);
            Assert.Equal("CUST2", exported["V23-SO-2"].CustomerReference);
            Assert.Equal(3m, exported["V23-SO-1"].SalesOrderLines.Single().Quantity);
        }

        [Fact]
        public void QuotesAreImportedAndExported()
        {
            var quotes = new[] { ("V23-Q-1", "CUST1", "GADGET", 1m), ("V23-Q-2", "CUST2", "WIDGET", 8m), ("V23-Q-3", "NOSUCH", "WIDGET", 1m) }.Select(q =>
            {
                var quote = new Quote { ReferenceNumber = q.Item1, CustomerReference = q.Item2, Date = new DateTime(2026, 4, 4), GoodThroughDate = new DateTime(2026, 5, 4), ExternalId = "v23-" + q.Item1 };
                quote.QuoteLines.Add(Line<QuoteLine>(q.Item3, q.Item4));
                return quote;
            }).ToArray();
            var files = Files("v2023-import-quotes", quotes);

            Run("v2023-import-quotes", new ImportQuotes { ConnectionPointer = Connection, AutoCreateCustomers = false, InputFile = files.Input, SuccessFile = files.Ok, FailFile = files.Fail });

            var saved = All(c => c.Factories.QuoteFactory.List()).ToDictionary(q => q.ReferenceNumber);
            Assert.Equal(40m, saved["V23-Q-1"].Amount);
            Assert.Equal(100m, saved["V23-Q-2"].Amount);
            Assert.False(saved.ContainsKey("V23-Q-3"));
            Assert.Equal("V23-Q-3", Output<Quote>(Path.Combine(files.Folder, "fail.xml")).Single().ReferenceNumber);

            var exported = Output<Quote>(Export("v2023-export-quotes", () => new ExportQuotes { ConnectionPointer = Connection })).ToDictionary(q => q.ReferenceNumber);
            Assert.Equal("CUST1", exported["V23-Q-1"].CustomerReference);
            Assert.Equal("WIDGET", exported["V23-Q-2"].QuoteLines.Single().InventoryItemReference);
        }
    }
}
