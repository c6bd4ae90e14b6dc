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
    /// <summary>Vendors, purchase orders and purchase invoices.</summary>
    public class PurchaseTests
    {
        public PurchaseTests()
        {
            Connection.ToString();
        }

        static Vendor Vendor(string id, string name, string shipVia) => new Vendor
        {
            Id = id,
            Name = name,
            ShipVia = shipVia,
            CashAccountReference = "10100",
            MailToContact = new Contact { CompanyName = name, Address = new Address { Address1 = "9 Dock Rd", City = "Newark", State = "NJ", Zip = "07102" } }
        };

        [Fact]
        public void VendorsAreImportedAndExported()
        {
            var supplierB = Vendor("SUPB", "Supplier B", "Courier");
            supplierB.ShipmentsContact = new Contact { CompanyName = "Supplier B Goods In", Address = new Address { Address1 = "4 Yard Ln", City = "Newark", State = "NJ", Zip = "07105" } };
            var folder = Input("import-vendors", Vendor("SUPA", "Supplier A", "UPS Ground"), supplierB, Vendor("SUPC", "Supplier C", "Pigeon"));

            Run("import-vendors", new ImportVendors { ConnectionPointer = Connection, InputFile = FileValue(Path.Combine(folder, "input.xml")), SuccessFile = FileValue(Path.Combine(folder, "ok.xml")), FailFile = FileValue(Path.Combine(folder, "fail.xml")) });

            var vendors = All(c => c.Factories.VendorFactory.List()).ToDictionary(v => v.ID);
            Assert.Equal("Supplier A", vendors["SUPA"].Name);
            Assert.Equal("Courier", vendors["SUPB"].ShipVia);
            Assert.Equal("9 Dock Rd", vendors["SUPB"].MailToContact.Address.Address1);
            Assert.False(vendors.ContainsKey("SUPC"));
            Assert.Contains(Output<Vendor>(Path.Combine(folder, "fail.xml")).Single().ImportMessages, m => m.Field == "ShipVia");

            var file = Path.Combine(WorkflowHost.NewFolder("export-vendors"), "vendors.xml");
            Run("export-vendors", new ExportVendors { ConnectionPointer = Connection, OutputFile = FileValue(file), ExportType = ExportTypeEnum.All });

            var exported = Output<Vendor>(file).ToDictionary(v => v.Id);
            Assert.Equal("Supplier B", exported["SUPB"].Name);
            Assert.Equal("4 Yard Ln", exported["SUPB"].ShipmentsContact.Address.Address1);
            Assert.Equal("10100", exported["SUPA"].CashAccountReference);
            Assert.Equal("First Supplies Co", exported["VEND1"].Name);
        }

        static PurchaseOrder Order(string reference, string vendor, string item, decimal quantity)
        {
            var order = new PurchaseOrder { ReferenceNumber = reference, VendorReference = vendor, Date = new DateTime(2026, 3, 5) };
            order.PurchaseOrderLines.Add(new PurchaseOrderLine { InventoryItemReference = item, Quantity = quantity, UnitPrice = 5m, Description = item });
            return order;
        }

        [Fact]
        public void PurchaseOrdersAreImportedAndExported()
        {
            var folder = Input("import-purchase-orders", Order("PO-1", "VEND1", "WIDGET", 20), Order("PO-2", "VEND2", "GADGET", 4), Order("PO-3", "NOSUCH", "WIDGET", 1));

            Run("import-purchase-orders", new ImportPurchaseOrders { ConnectionPointer = Connection, InputFile = FileValue(Path.Combine(folder, "input.xml")), SuccessFile = FileValue(Path.Combine(folder, "ok.xml")), FailFile = FileValue(Path.Combine(folder, "fail.xml")) });

            var orders = All(c => c.Factories.PurchaseOrderFactory.List()).ToDictionary(o => o.ReferenceNumber);
            Assert.Equal(100m, orders["PO-1"].Amount);
            Assert.Equal(20m, orders["PO-2"].Amount);
            Assert.False(orders.ContainsKey("PO-3"));
            Assert.Contains(Output<PurchaseOrder>(Path.Combine(folder, "fail.xml")).Single().ImportMessages, m => m.Field == "VendorReference");

            var file = Path.Combine(WorkflowHost.NewFolder("export-purchase-orders"), "orders.xml");
            Run("export-purchase-orders", new ExportPurchaseOrders { ConnectionPointer = Connection, OutputFile = FileValue(file), ExportType = ExportTypeEnum.All });

            var exported = Output<PurchaseOrder>(file).ToDictionary(o => o.ReferenceNumber);
            Assert.Equal("VEND2", exported["PO-2"].VendorReference);
            Assert.Equal(20m, exported["PO-1"].PurchaseOrderLines.Single().Quantity);
        }

        [Fact]
        public void PurchaseInvoicesAreExported()
        {
            Use(company =>
            {
                foreach (var (reference, vendor, item, quantity) in new[] { ("BILL-1", "VEND1", "WIDGET", 8m), ("BILL-2", "VEND2", "GADGET", 3m) })
                {
                    var invoice = company.Factories.PurchaseInvoiceFactory.Create();
                    invoice.ReferenceNumber = reference;
                    invoice.Date = new DateTime(2026, 3, 6);
                    invoice.VendorReference = (Sage.Peachtree.API.EntityReference<Sage.Peachtree.API.Vendor>)company.Factories.VendorFactory.List().Also(l => l.Load()).Single(v => v.ID == vendor).Key;
                    var line = invoice.AddPurchasesLine();
                    line.InventoryItemReference = company.Factories.InventoryItemFactory.List().Also(l => l.Load()).Single(i => i.ID == item).Key;
                    line.Quantity = quantity;
                    line.UnitPrice = 5m;
                    line.Amount = quantity * 5m;
                    invoice.Save();
                }
            });
            var file = Path.Combine(WorkflowHost.NewFolder("export-purchase-invoices"), "invoices.xml");

            Run("export-purchase-invoices", new ExportPurchaseInvoices { ConnectionPointer = Connection, OutputFile = FileValue(file), ExportType = ExportTypeEnum.All });

            var exported = Output<PurchaseInvoice>(file).ToDictionary(i => i.ReferenceNumber);
            Assert.Equal("VEND1", exported["BILL-1"].VendorReference);
            Assert.Equal(15m, exported["BILL-2"].Amount);
            Assert.Equal("GADGET", exported["BILL-2"].PurchaseInvoiceLines.Single().InventoryItemReference);
        }
    }

    static class Extensions
    {
        public static T Also<T>(this T value, Action<T> action)
        {
            action(value);
            return value;
        }
    }
}
