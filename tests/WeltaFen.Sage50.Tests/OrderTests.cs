using System;
using System.IO;
using System.Linq;
using Quaberia.Core.Objects;
using Quaberia.Tests.Shared;
using WeltaFen.Objects;
using Xunit;
using static Quaberia.Tests.Shared.TestFiles;
using static WeltaFen.Sage50.Tests.TestCompany;

namespace WeltaFen.Sage50.Tests
{
    /// <summary>Imports of invoices and orders, against accounts and products already in the company.</summary>
    public class OrderTests
    {
        public OrderTests()
        {
            if (TestCompany.DataPath == null)
            {
                Connection.ToString();
            }
            var workspace = Open();
            var account = (SageDataObject120.SalesRecord)workspace.CreateObject("SalesRecord");
            account.Fields.Item("ACCOUNT_REF").Value = "SHOP01";
            if (!account.Find(false))
            {
                Add(workspace, "SalesRecord", ("ACCOUNT_REF", "SHOP01"), ("NAME", "Corner Shop"), ("CURRENCY", 1), ("DEF_TAX_CODE", 1), ("DEF_NOM_CODE", "4000"), ("COUNTRY_CODE", "GB"));
                Add(workspace, "PurchaseRecord", ("ACCOUNT_REF", "SUPP01"), ("NAME", "Wholesale Ltd"), ("CURRENCY", 1), ("DEF_TAX_CODE", 1), ("DEF_NOM_CODE", "5000"), ("COUNTRY_CODE", "GB"));
                Add(workspace, "StockRecord", ("STOCK_CODE", "WIDGET"), ("DESCRIPTION", "Widget"), ("SALES_PRICE", 2.5), ("COST_PRICE", 1.0), ("ITEM_TYPE", 1), ("TAX_CODE", 1), ("NOMINAL_CODE", "4000"), ("PURCHASE_NOMINAL_CODE", "5000"), ("QTY_IN_STOCK", 100.0), ("QTY_ALLOCATED", 0.0));
                Add(workspace, "StockRecord", ("STOCK_CODE", "GADGET"), ("DESCRIPTION", "Gadget"), ("SALES_PRICE", 10.0), ("COST_PRICE", 4.0), ("ITEM_TYPE", 1), ("TAX_CODE", 1), ("NOMINAL_CODE", "4000"), ("PURCHASE_NOMINAL_CODE", "5000"), ("QTY_IN_STOCK", 50.0), ("QTY_ALLOCATED", 0.0));
            }
            workspace.Disconnect();
        }

        /// <summary>Marks the records of one run, as the company is shared by all tests.</summary>
        public static string Tag()
        {
            return "-" + Guid.NewGuid().ToString("N").Substring(0, 6);
        }

        static Item Line(string sku, double qty, double price)
        {
            return new Item { Sku = sku, QtyOrdered = qty, UnitPrice = price, TaxCode = 1 };
        }

        static (string Input, string Ok, string Fail) Files(string name, Company company)
        {
            var input = Input(name, company);
            var folder = Path.GetDirectoryName(input);
            return (input, Path.Combine(folder, "ok.xml"), Path.Combine(folder, "fail.xml"));
        }

        [Fact]
        public void ImportInvoicesAddsInvoicesWithTheirLinesAndFailsAnUnknownAccount()
        {
            var company = new Company();
            string tag = Tag();
            foreach (var (id, account) in new[] { ("1", "SHOP01"), ("2", "SHOP01"), ("3", "NOSUCH") })
            {
                var invoice = new Invoice { Id = "inv-" + id, AccountReference = account, InvoiceDate = new DateTime(2024, 3, 1), CustomerOrderNumber = "PO-" + id + tag };
                invoice.InvoiceItems.Add(Line("WIDGET", 4, 2.5));
                invoice.InvoiceItems.Add(Line("GADGET", 1, 10));
                company.Invoices.Add(invoice);
            }
            var files = Files("invoices", company);
            var task = new ImportInvoices { ConnectionPointer = Connection, InputFile = FileValue(files.Input), SuccessFile = FileValue(files.Ok), FailFile = FileValue(files.Fail) };

            var (workflow, log) = WorkflowHost.SaveAndRun("import-invoices", null, task);

            var invoices = Records("InvoiceRecord").Where(r => r.Text("CUST_ORDER_NUMBER").EndsWith(tag)).ToList();
            Assert.Equal(new[] { "PO-1" + tag, "PO-2" + tag }, invoices.Select(i => i.Text("CUST_ORDER_NUMBER")));
            var numbers = invoices.Select(i => i.Text("INVOICE_NUMBER")).ToList();
            var lines = Records("InvoiceItem").Where(l => numbers.Contains(l.Text("INVOICE_NUMBER"))).ToList();
            Assert.Equal(4, lines.Count);
            Assert.Equal(new[] { "GADGET", "WIDGET" }, lines.Select(l => l.Text("STOCK_CODE")).Distinct().OrderBy(s => s));
            var ok = Output(files.Ok).Invoices.Cast<Invoice>().ToList();
            Assert.Equal(numbers, ok.Select(i => i.InvoiceNumber));
            Assert.Equal("inv-3", Output(files.Fail).Invoices.Cast<Invoice>().Single().Id);
        }
    

        [Fact]
        public void ImportSalesOrdersAddsOrdersAndFailsAnOrderWithoutLines()
        {
            var company = new Company();
            string tag = Tag();
            foreach (var id in new[] { "1", "2", "3" })
            {
                var order = new SalesOrder { Id = "so-" + id, AccountReference = "SHOP01", SalesOrderDate = new DateTime(2024, 3, 2), CustomerOrderNumber = "WEB-" + id + tag };
                if (id != "3")
                {
                    order.SalesOrderItems.Add(Line("WIDGET", 2, 2.5));
                    order.SalesOrderItems.Add(Line("GADGET", int.Parse(id), 10));
                }
                company.SalesOrders.Add(order);
            }
            var files = Files("sales-orders", company);
            var task = new ImportSalesOrders { ConnectionPointer = Connection, InputFile = FileValue(files.Input), SuccessFile = FileValue(files.Ok), FailFile = FileValue(files.Fail) };

            var (workflow, log) = WorkflowHost.SaveAndRun("import-sales-orders", null, task);

            var orders = Records("SopRecord").Where(r => r.Text("CUST_ORDER_NUMBER").EndsWith(tag)).ToList();
            Assert.Equal(new[] { "WEB-1" + tag, "WEB-2" + tag }, orders.Select(o => o.Text("CUST_ORDER_NUMBER")));
            var number = orders[1].Text("ORDER_NUMBER");
            var lines = Records("SopItem").Where(l => l.Text("ORDER_NUMBER") == number).ToList();
            Assert.Equal(new[] { 2.0, 2.0 }, lines.Select(l => Convert.ToDouble(l["QTY_ORDER"])));
            Assert.Equal(new[] { "so-1", "so-2" }, Output(files.Ok).SalesOrders.Cast<SalesOrder>().Select(o => o.Id));
            Assert.Equal("so-3", Output(files.Fail).SalesOrders.Cast<SalesOrder>().Single().Id);
        }

        [Fact]
        public void ImportSalesOrdersBeforeVersion21TakesBackTheStockAllocatedToAnOrderThatIsNotSaved()
        {
            string sku = "AL" + Tag().Substring(1, 5).ToUpperInvariant();
            var workspace = Open();
            Add(workspace, "StockRecord", ("STOCK_CODE", sku), ("DESCRIPTION", "Allocated"), ("SALES_PRICE", 1.0), ("ITEM_TYPE", 0), ("TAX_CODE", 1), ("NOMINAL_CODE", "4000"), ("QTY_IN_STOCK", 10.0), ("QTY_ALLOCATED", 0.0));
            workspace.Disconnect();
            string number = new Random().Next(100000, 999999).ToString();
            var company = new Company();
            foreach (var (id, orderNumber, lines) in new[] { ("saved", number, new[] { Line(sku, 2, 5) }), ("bad-line", "", new[] { Line(sku, 4, 5), new Item { Sku = "NOSUCH", QtyOrdered = 1, UnitPrice = 5, TaxCode = 1, NominalCode = "4000" } }), ("used-number", number, new[] { Line(sku, 3, 5) }) })
            {
                var order = new SalesOrder { Id = "so-" + id, AccountReference = "SHOP01", SalesOrderDate = new DateTime(2024, 3, 2), SalesOrderNumber = orderNumber };
                order.SalesOrderItems.AddRange(lines);
                company.SalesOrders.Add(order);
            }
            var files = Files("sales-orders-allocated", company);
            var sage20 = new Quaberia.Sage.Sage50.Objects.Sage50Company { DataPath = DataPath, Username = "manager", Password = string.Empty, MajorVersion = 20, Title = "Sage 50 v20 " + sku };
            using (var service = new Quaberia.Core.Connections.ConnectionService())
            {
                service.SaveConnection(sage20);
            }
            File.AppendAllText(Environment.GetEnvironmentVariable("ODBCINI"), "[SageLine50v20]\nDriver=" + Path.Combine(WorkflowHost.ProgramFolder, "libsageline50odbc.so") + "\n");
            var task = new ImportSalesOrders { ConnectionPointer = new Quaberia.Core.Connections.ConnectionPointer<Quaberia.Sage.Sage50.Objects.Sage50Company>(sage20), AutoAllocateStock = true, UseManualDocumentNumber = true, DefaultProductCode = new QuaberiaObject(""), InputFile = FileValue(files.Input), SuccessFile = FileValue(files.Ok), FailFile = FileValue(files.Fail) };

            var (workflow, log) = WorkflowHost.SaveAndRun("import-sales-orders-allocated", null, task);

            Assert.Equal(new[] { "so-saved" }, Output(files.Ok).SalesOrders.Cast<SalesOrder>().Select(o => o.Id));
            Assert.Equal(new[] { "so-bad-line", "so-used-number" }, Output(files.Fail).SalesOrders.Cast<SalesOrder>().Select(o => o.Id));
            Assert.Equal(2.0, Convert.ToDouble(Records("StockRecord").Single(r => r.Text("STOCK_CODE") == sku)["QTY_ALLOCATED"]));
        }

        [Fact]
        public void ImportPurchaseOrdersAddsOrdersAndFailsAnUnknownSupplier()
        {
            var company = new Company();
            int before = Records("PopRecord").Count;
            foreach (var (id, supplier) in new[] { ("1", "SUPP01"), ("2", "SUPP01"), ("3", "NOSUCH") })
            {
                var order = new PurchaseOrder { Id = "po-" + id, AccountReference = supplier, PurchaseOrderDate = new DateTime(2024, 3, 3), Reference = "BUY-" + id };
                var line = Line("WIDGET", 10, 1);
                line.NominalCode = "5000";
                order.PurchaseOrderItems.Add(line);
                company.PurchaseOrders.Add(order);
            }
            var files = Files("purchase-orders", company);
            var task = new ImportPurchaseOrders { ConnectionPointer = Connection, InputFile = FileValue(files.Input), SuccessFile = FileValue(files.Ok), FailFile = FileValue(files.Fail) };

            var (workflow, log) = WorkflowHost.SaveAndRun("import-purchase-orders", null, task);

            var orders = Records("PopRecord").Skip(before).ToList();
            Assert.Equal(new[] { "SUPP01", "SUPP01" }, orders.Select(o => o.Text("ACCOUNT_REF")));
            Assert.Equal(new[] { "po-1", "po-2" }, Output(files.Ok).PurchaseOrders.Cast<PurchaseOrder>().Select(o => o.Id));
            Assert.Equal("po-3", Output(files.Fail).PurchaseOrders.Cast<PurchaseOrder>().Single().Id);
        }

        [Fact]
        public void ImportPurchaseOrdersTakesBackTheQuantityPutOnOrderForAnOrderThatIsNotSaved()
        {
            string sku = "OO" + Tag().Substring(1, 5).ToUpperInvariant();
            var workspace = Open();
            Add(workspace, "StockRecord", ("STOCK_CODE", sku), ("DESCRIPTION", "On order"), ("SALES_PRICE", 1.0), ("ITEM_TYPE", 0), ("TAX_CODE", 1), ("NOMINAL_CODE", "4000"), ("PURCHASE_NOMINAL_CODE", "5000"), ("QTY_ON_ORDER", 0.0));
            workspace.Disconnect();
            string number = new Random().Next(100000, 999999).ToString();
            var company = new Company();
            foreach (var (id, orderNumber, lines) in new[] { ("saved", number, new[] { Line(sku, 2, 5) }), ("bad-line", "", new[] { Line(sku, 4, 5), Line("NOSUCH", 1, 5) }), ("used-number", number, new[] { Line(sku, 3, 5) }) })
            {
                var order = new PurchaseOrder { Id = "po-" + id, AccountReference = "SUPP01", PurchaseOrderDate = new DateTime(2024, 3, 3), PurchaseOrderNumber = orderNumber };
                foreach (var line in lines)
                {
                    line.NominalCode = "5000";
                    order.PurchaseOrderItems.Add(line);
                }
                company.PurchaseOrders.Add(order);
            }
            var files = Files("purchase-orders-on-order", company);
            var task = new ImportPurchaseOrders { ConnectionPointer = Connection, AutoOnOrder = true, UseManualDocumentNumber = true, DefaultProductCode = new QuaberiaObject(""), InputFile = FileValue(files.Input), SuccessFile = FileValue(files.Ok), FailFile = FileValue(files.Fail) };

            var (workflow, log) = WorkflowHost.SaveAndRun("import-purchase-orders-on-order", null, task);

            Assert.Equal(new[] { "po-saved" }, Output(files.Ok).PurchaseOrders.Cast<PurchaseOrder>().Select(o => o.Id));
            Assert.Equal(new[] { "po-bad-line", "po-used-number" }, Output(files.Fail).PurchaseOrders.Cast<PurchaseOrder>().Select(o => o.Id));
            Assert.Equal(2.0, Convert.ToDouble(Records("StockRecord").Single(r => r.Text("STOCK_CODE") == sku)["QTY_ON_ORDER"]));
        }

        [Fact]
        public void ImportPurchaseOrdersCreatesTheUnknownProductOfALineWithoutAPrice()
        {
            string sku = "NEW" + Tag().Substring(1, 5).ToUpperInvariant();
            var workspace = Open();
            if (!Records("DepartmentData").Any(d => d.Text("NUMBER") == "0"))
            {
                Add(workspace, "DepartmentData", ("NUMBER", 0));
            }
            workspace.Disconnect();
            var order = new PurchaseOrder { Id = "po-new", AccountReference = "SUPP01", PurchaseOrderDate = new DateTime(2024, 3, 3), Reference = "BUY-NEW" };
            order.PurchaseOrderItems.Add(new Item { Sku = sku, Name = "New part", QtyOrdered = 2, TaxCode = 1, NominalCode = "5000" });
            var company = new Company();
            company.PurchaseOrders.Add(order);
            var files = Files("purchase-orders-new", company);
            var task = new ImportPurchaseOrders { ConnectionPointer = Connection, AutoCreateProducts = true, InputFile = FileValue(files.Input), SuccessFile = FileValue(files.Ok), FailFile = FileValue(files.Fail) };

            var (workflow, log) = WorkflowHost.SaveAndRun("import-purchase-orders-new", null, task);

            Assert.Single(Records("StockRecord"), r => r.Text("STOCK_CODE") == sku);
            Assert.Equal("po-new", Output(files.Ok).PurchaseOrders.Cast<PurchaseOrder>().Single().Id);
        }
    }
}
