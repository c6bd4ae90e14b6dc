using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.Visualsoft.Objects;
using Quaberia.Ecommerce.Visualsoft.Tasks;
using Quaberia.Tests.Shared;
using Xunit;
using static Quaberia.Ecommerce.Visualsoft.Tests.VisualsoftAccount;

namespace Quaberia.Ecommerce.Visualsoft.Tests
{
    public class VisualsoftTaskTests
    {
        [Fact]
        public void ImportProductsAndStockLevelsReachTheShopExportProductsReadsThemBackAndRejectedRecordsOrAWrongPasswordFail()
        {
            using (var api = Start())
            {
                var folder = WorkflowHost.NewFolder("visualsoft-products");
                System.IO.File.WriteAllText(Path.Combine(folder, "products.xml"), "<PRODUCTS>" +
                    "<PRODUCT><REFERENCE>MUG</REFERENCE><TITLE>Mug</TITLE></PRODUCT>" +
                    "<PRODUCT><TITLE>No reference</TITLE></PRODUCT>" +
                    "<PRODUCT><REFERENCE>TEA</REFERENCE><TITLE>Tea</TITLE></PRODUCT>" +
                    "</PRODUCTS>");
                var importProducts = new ImportProducts
                {
                    ConnectionPointer = Pointer(Valid),
                    InputFile = File(folder, "products.xml"),
                    SuccessFile = File(folder, "products-success.xml"),
                    FailFile = File(folder, "products-fail.xml")
                };

                var run = WorkflowHost.SaveAndRun("visualsoft-import-products", null, importProducts);

                Assert.True(run.Workflow.Tasks[0].LastResult == ResultCode.Success, run.Log.All);
                Assert.Equal(new[] { "MUG", "TEA" }, api.Products.Keys.OrderBy(k => k));
                Assert.Equal("Tea", (string)api.Products["TEA"].Element("TITLE"));
                Assert.Equal(new[] { "MUG", "TEA" }, Records(importProducts.SuccessFile).Select(r => r.Value("REFERENCE")));
                Assert.Equal("REFERENCE is required to create/update a product", Records(importProducts.FailFile).Single().Value("MESSAGE"));

                System.IO.File.WriteAllText(Path.Combine(folder, "stock.xml"), "<STOCK_LEVELS>" +
                    "<STOCK_LEVEL><PRODUCT_REFERENCE>MUG</PRODUCT_REFERENCE><QUANTITY>25</QUANTITY></STOCK_LEVEL>" +
                    "<STOCK_LEVEL><PRODUCT_REFERENCE>TEA</PRODUCT_REFERENCE><QUANTITY>4</QUANTITY></STOCK_LEVEL>" +
                    "<STOCK_LEVEL><PRODUCT_REFERENCE>TEA</PRODUCT_REFERENCE></STOCK_LEVEL>" +
                    "<STOCK_LEVEL><PRODUCT_REFERENCE>GHOST</PRODUCT_REFERENCE><QUANTITY>1</QUANTITY></STOCK_LEVEL>" +
                    "</STOCK_LEVELS>");
                var importStock = new ImportStockLevels
                {
                    ConnectionPointer = Pointer(Valid),
                    InputFile = File(folder, "stock.xml"),
                    SuccessFile = File(folder, "stock-success.xml"),
                    FailFile = File(folder, "stock-fail.xml")
                };

                run = WorkflowHost.SaveAndRun("visualsoft-import-stock", null, importStock);

                Assert.True(run.Workflow.Tasks[0].LastResult == ResultCode.Success, run.Log.All);
                Assert.Equal(25, api.Stock["MUG"]);
                Assert.Equal(4, api.Stock["TEA"]);
                Assert.Equal(new[] { "MUG", "TEA" }, Records(importStock.SuccessFile).Select(r => r.Value("PRODUCT_REFERENCE")));
                Assert.Equal(new[] { "QUANTITY is required to update the stock level", "Product 'GHOST' not found" },
                    Records(importStock.FailFile).Select(r => r.Value("MESSAGE")));

                var export = new ExportProducts
                {
                    ConnectionPointer = Pointer(Valid),
                    OutputFile = File(folder, "export.xml"),
                    ProductExportType = ProductExportTypeEnum.Modified,
                    DateModified = DateTime.Now.AddHours(-1),
                    PageSize = 1
                };

                run = WorkflowHost.SaveAndRun("visualsoft-export-products", null, export);

                Assert.True(run.Workflow.Tasks[0].LastResult == ResultCode.Success, run.Log.All);
                Assert.Equal(new[] { "MUG", "TEA" }, Records(export.OutputFile).Select(r => r.Value("REFERENCE")).OrderBy(r => r));
                Assert.Equal(3, api.Requests.Count(r => r.Text.Contains("GetUpdatedProducts>")));

                export.ProductExportType = ProductExportTypeEnum.All;
                export.ProductReferences = Text("TEA");
                run = WorkflowHost.SaveAndRun("visualsoft-export-products-by-reference", null, export);
                Assert.True(run.Workflow.Tasks[0].LastResult == ResultCode.Success, run.Log.All);
                Assert.Equal(new[] { "Tea" }, Records(export.OutputFile).Select(r => r.Value("TITLE")));

                export.ConnectionPointer = Pointer(WrongPassword);
                run = WorkflowHost.SaveAndRun("visualsoft-export-products-refused", null, export);
                Assert.Equal(ResultCode.ConnectionFailed, run.Workflow.Tasks[0].LastResult);
                Assert.Contains(run.Log.Errors, e => e.Contains("Authentication Failed"));
            }
        }

        [Fact]
        public void ExportProductsTakesEachReferenceOfACommaSeparatedList()
        {
            using (var api = Start())
            {
                foreach (var reference in new[] { "MUG", "TEA", "JAM" })
                    api.Products[reference] = new XElement("PRODUCT", new XElement("REFERENCE", reference));
                var export = new ExportProducts { ConnectionPointer = Pointer(Valid), OutputFile = File(WorkflowHost.NewFolder("visualsoft-references"), "export.xml"), ProductExportType = ProductExportTypeEnum.All, ProductReferences = Text("MUG, JAM") };

                WorkflowHost.SaveAndRun("visualsoft-export-products-references", null, export);

                Assert.Equal(new[] { "JAM", "MUG" }, Records(export.OutputFile).Select(r => r.Value("REFERENCE")).OrderBy(r => r));
            }
        }

        [Fact]
        public void ExportOrdersListsTheNotNotifiedOrdersNotifyOrdersMarksThemAndAnUnknownOrderOrOneWithoutAnIdFails()
        {
            using (var api = Start())
            {
                api.Orders[501] = XElement.Parse("<WEB_ORDER><ORDER><ORDER_ID>501</ORDER_ID><ORDER_REFERENCE>W501</ORDER_REFERENCE></ORDER></WEB_ORDER>");
                api.Orders[502] = XElement.Parse("<WEB_ORDER><ORDER><ORDER_ID>502</ORDER_ID><ORDER_REFERENCE>W502</ORDER_REFERENCE></ORDER></WEB_ORDER>");
                var folder = WorkflowHost.NewFolder("visualsoft-orders");
                var export = new ExportOrders { ConnectionPointer = Pointer(Valid), OutputFile = File(folder, "orders.xml") };

                var run = WorkflowHost.SaveAndRun("visualsoft-export-orders", null, export);

                Assert.True(run.Workflow.Tasks[0].LastResult == ResultCode.Success, run.Log.All);
                Assert.Equal(new[] { "W501", "W502" }, Records(export.OutputFile).Select(r => r.Value("ORDER_REFERENCE")));
                Assert.Empty(api.Downloaded);

                var notify = new NotifyOrders
                {
                    ConnectionPointer = Pointer(Valid),
                    InputFile = export.OutputFile,
                    SuccessFile = File(folder, "notified.xml"),
                    FailFile = File(folder, "not-notified.xml")
                };
                run = WorkflowHost.SaveAndRun("visualsoft-notify-orders", null, notify);

                Assert.True(run.Workflow.Tasks[0].LastResult == ResultCode.Success, run.Log.All);
                Assert.Equal(new[] { 501, 502 }, api.Downloaded.OrderBy(i => i));
                Assert.Equal(new[] { "501", "502" }, Records(notify.SuccessFile).Select(r => r.Value("ORDER_ID")));

                run = WorkflowHost.SaveAndRun("visualsoft-export-orders-again", null, export);
                Assert.Empty(Records(export.OutputFile));

                export.OrderIds = Text("502,501");
                run = WorkflowHost.SaveAndRun("visualsoft-export-orders-by-id", null, export);
                Assert.Equal(new[] { "W502", "W501" }, Records(export.OutputFile).Select(r => r.Value("ORDER_REFERENCE")));

                export.ConnectionPointer = Pointer(WrongPassword);
                run = WorkflowHost.SaveAndRun("visualsoft-export-orders-refused", null, export);
                Assert.Equal(ResultCode.ConnectionFailed, run.Workflow.Tasks[0].LastResult);
                Assert.Contains(run.Log.Errors, e => e.Contains("Authentication Failed"));

                System.IO.File.WriteAllText(Path.Combine(folder, "unknown.xml"), "<WEB_ORDERS>" +
                    "<WEB_ORDER><ORDER><ORDER_ID>999</ORDER_ID></ORDER></WEB_ORDER>" +
                    "<WEB_ORDER><ORDER><ORDER_REFERENCE>NOID</ORDER_REFERENCE></ORDER></WEB_ORDER>" +
                    "</WEB_ORDERS>");
                notify.InputFile = File(folder, "unknown.xml");
                run = WorkflowHost.SaveAndRun("visualsoft-notify-unknown-orders", null, notify);

                Assert.Empty(Records(notify.SuccessFile));
                Assert.Equal(new[] { "NOID", "" }, Records(notify.FailFile).Select(r => r.Value("ORDER_REFERENCE") ?? ""));
                Assert.Contains(run.Log.Warnings, w => w.Contains("Order 999 not found"));
                Assert.Contains(run.Log.Errors, e => e.Contains("ORDER_ID is required to notify an order"));
            }
        }

        [Fact]
        public void ExportCustomersExportsModifiedAndLookedUpCustomersInDetailAndFailsOnAnUnknownId()
        {
            using (var api = Start())
            {
                api.Customers[71] = XElement.Parse("<CUSTOMER><CUSTOMER_ID>71</CUSTOMER_ID><EMAIL_ADDRESS>ann@shop.test</EMAIL_ADDRESS><CUSTOMER_NOTES>full</CUSTOMER_NOTES><DATES><DATE_LAST_MODIFIED>2024-03-01 10:00:00</DATE_LAST_MODIFIED></DATES></CUSTOMER>");
                api.Customers[72] = XElement.Parse("<CUSTOMER><CUSTOMER_ID>72</CUSTOMER_ID><EMAIL_ADDRESS>bob@shop.test</EMAIL_ADDRESS><DATES><DATE_LAST_MODIFIED>2024-03-05 12:30:00</DATE_LAST_MODIFIED></DATES></CUSTOMER>");
                api.Customers[73] = XElement.Parse("<CUSTOMER><CUSTOMER_ID>73</CUSTOMER_ID><EMAIL_ADDRESS>old@shop.test</EMAIL_ADDRESS><DATES><DATE_LAST_MODIFIED>2023-01-01 00:00:00</DATE_LAST_MODIFIED></DATES></CUSTOMER>");
                var folder = WorkflowHost.NewFolder("visualsoft-customers");
                var export = new ExportCustomers
                {
                    ConnectionPointer = Pointer(Valid),
                    OutputFile = File(folder, "customers.xml"),
                    DateModified = new DateTime(2024, 2, 1)
                };

                var run = WorkflowHost.SaveAndRun("visualsoft-export-customers", null, export);

                Assert.True(run.Workflow.Tasks[0].LastResult == ResultCode.Success, run.Log.All);
                Assert.Equal(new[] { "ann@shop.test", "bob@shop.test" }, Records(export.OutputFile).Select(r => r.Value("EMAIL_ADDRESS")));
                Assert.Equal(2, api.Requests.Count(r => r.Text.Contains("GetCustomer>")));
                // The next run starts from the newest modification exported.
                Assert.Equal(new DateTime(2024, 3, 5, 12, 30, 0), ((ExportCustomers)run.Workflow.Tasks[0]).DateModified);

                export.CustomerExportType = CustomerExportTypeEnum.LookupByEmail;
                export.LookupValue = Text("bob@shop.test");
                run = WorkflowHost.SaveAndRun("visualsoft-export-customers-by-email", null, export);
                Assert.Equal(new[] { "72" }, Records(export.OutputFile).Select(r => r.Value("CUSTOMER_ID")));

                export.CustomerExportType = CustomerExportTypeEnum.LookupById;
                export.LookupValue = Text("71,404");
                run = WorkflowHost.SaveAndRun("visualsoft-export-customers-unknown-id", null, export);
                Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
                Assert.Contains(run.Log.Errors, e => e.Contains("Customer 404 not found"));
            }
        }
    }
}
