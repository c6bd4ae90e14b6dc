using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using B2BWaveApi;
using Newtonsoft.Json.Linq;
using Quaberia.Common.Serialization;
using Quaberia.Core.Connections;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.B2BWave.Objects;
using Quaberia.Ecommerce.B2BWave.Tasks;
using Quaberia.Tests.Shared;
using Xunit;

namespace Quaberia.Ecommerce.B2BWave.Tests
{
    public class B2BWaveTaskTests
    {
        static B2BWaveStandIn _shop;

        static B2BWaveStandIn Start()
        {
            if (_shop == null)
            {
                WorkflowHost.InitDatabases(truth: true);
                _shop = new B2BWaveStandIn("app-4711", "token-xyz");
            }
            _shop.Reset();
            return _shop;
        }

        static ConnectionPointer<B2BWaveConnection> Pointer(string token)
        {
            var connection = new B2BWaveConnection { Title = "B2B Wave " + token, URL = _shop.ApiUrl, AppCode = _shop.AppCode, APIToken = token };
            using (var service = new ConnectionService())
            {
                service.SaveConnection(connection);
            }
            return new ConnectionPointer<B2BWaveConnection>(connection);
        }

        static QuaberiaObject NewFile(string task, string name) => new QuaberiaObject(QuaberiaObjectType.FileValue, Path.Combine(WorkflowHost.NewFolder(task), name));

        static XElement[] Records(QuaberiaObject file) => XElement.Load((string)file.Value).Elements().ToArray();

        static QuaberiaObject Input<T>(string task, params T[] records)
        {
            var input = NewFile(task, "in.xml");
            using (var stream = File.Create((string)input.Value))
            {
                SerializeStreamHelper.Serialize(stream, records.ToList());
            }
            return input;
        }

        static string Id(JObject record) => (string)record["id"];

        [Fact]
        public void ExportTasksGiveBackEveryRecordOfTheirResourceAndAWrongTokenIsRefused()
        {
            var shop = Start();
            var resources = new[] { "vat_groups", "vat_classes", "categories", "status_orders", "pricelists", "products" };
            foreach (var resource in resources)
            {
                shop.Store.Add(resource, new JObject { ["name"] = resource + " one", ["code"] = "A" });
                shop.Store.Add(resource, new JObject { ["name"] = resource + " two", ["code"] = "B" });
            }
            var pointer = Pointer(shop.ApiToken);
            var exports = new B2BWaveBaseTask[]
            {
                new ExportVATGroups { ConnectionPointer = pointer, OutputFile = NewFile("ExportVATGroups", "out.xml") },
                new ExportVATClasses { ConnectionPointer = pointer, OutputFile = NewFile("ExportVATClasses", "out.xml") },
                new ExportCategories { ConnectionPointer = pointer, OutputFile = NewFile("ExportCategories", "out.xml") },
                new ExportOrderStatus { ConnectionPointer = pointer, OutputFile = NewFile("ExportOrderStatus", "out.xml") },
                new ExportPriceLists { ConnectionPointer = pointer, OutputFile = NewFile("ExportPriceLists", "out.xml") },
                new ExportProducts { ConnectionPointer = pointer, OutputFile = NewFile("ExportProducts", "out.xml") }
            };

            var run = WorkflowHost.SaveAndRun("b2bwave-exports", null, exports);

            for (int i = 0; i < resources.Length; i++)
            {
                Assert.True(ResultCode.Success == run.Workflow.Tasks[i].LastResult, resources[i] + run.Log.All);
                var output = (QuaberiaObject)exports[i].GetType().GetProperty("OutputFile").GetValue(exports[i]);
                Assert.Equal(new[] { resources[i] + " one", resources[i] + " two" }, Records(output).Select(r => (string)r.Element("name")));
            }

            var export = new ExportVATGroups { ConnectionPointer = Pointer("wrong-token"), OutputFile = NewFile("ExportVATGroups", "refused.xml") };
            run = WorkflowHost.SaveAndRun("b2bwave-export-vat-groups-refused", null, export);
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("Unauthorized"));
        }

        [Fact]
        public void ImportProductsUpdatesByCodeCreatesTheRestAndRejectsOneWithoutACode()
        {
            var shop = Start();
            shop.Store.Add("categories", new JObject { ["name"] = "Kitchen" });
            shop.Store.Add("products", new JObject { ["code"] = "MUG-1", ["name"] = "Mug", ["price1"] = "5" });
            var input = NewFile("ImportProducts", "products.xml");
            using (var stream = File.Create((string)input.Value))
            {
                SerializeStreamHelper.Serialize(stream, new List<Product>
                {
                    new Product { code = "MUG-1", name = "Mug", price1 = "6", category = "Kitchen" },
                    new Product { code = "TEA-1", name = "Tea", price1 = "3.5", category = "Kitchen" },
                    new Product { name = "Pot", category = "Kitchen" }
                });
            }
            var import = new ImportProducts { ConnectionPointer = Pointer(shop.ApiToken), InputFile = input, SuccessFile = NewFile("ImportProducts", "success.xml"), FailFile = NewFile("ImportProducts", "fail.xml") };

            var run = WorkflowHost.SaveAndRun("b2bwave-import-products", null, import);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "MUG-1", "TEA-1" }, shop.Store["products"].Select(p => (string)p["code"]));
            Assert.Equal(new[] { "6", "3.5" }, shop.Store["products"].Select(p => (string)p["price1"]));
            Assert.Equal(2, Records(import.SuccessFile).Length);
            Assert.Single(Records(import.FailFile));
        }

        [Fact]
        public void ExportVATRulesAndCustomersGiveTheirRecordsWithCustomersFilteredAndTheirAddressBooks()
        {
            var shop = Start();
            shop.Store.Add("vat_rules", new JObject { ["integration_ref"] = "R1", ["vat_class"] = new JObject { ["name"] = "Standard" }, ["vat_rate"] = new JObject { ["rate"] = "20.0" }, ["vat_group"] = new JObject { ["name"] = "UK" } });
            shop.Store.Add("vat_rules", new JObject { ["integration_ref"] = "R2", ["vat_class"] = new JObject { ["name"] = "Reduced" }, ["vat_rate"] = new JObject { ["rate"] = "5.0" }, ["vat_group"] = new JObject { ["name"] = "UK" } });
            var ann = shop.Store.Add("customers", new JObject { ["name"] = "Ann", ["company_name"] = "Acme Tools", ["email"] = "ann@acme.test" });
            shop.Store.Add("customers", new JObject { ["name"] = "Bob", ["company_name"] = "Acme Foods", ["email"] = "bob@acme.test" });
            var cy = shop.Store.Add("customers", new JObject { ["name"] = "Cy", ["company_name"] = "Other Ltd", ["email"] = "cy@other.test" });
            shop.Store.Add("addressbooks", new JObject { ["customer_id"] = ann["id"], ["address"] = "1 High St", ["city"] = "Leeds" });
            shop.Store.Add("addressbooks", new JObject { ["customer_id"] = cy["id"], ["address"] = "2 Low St", ["city"] = "York" });
            var pointer = Pointer(shop.ApiToken);
            var rules = new ExportVATRules { ConnectionPointer = pointer, OutputFile = NewFile("ExportVATRules", "out.xml") };
            var customers = new ExportCustomers { ConnectionPointer = pointer, OutputFile = NewFile("ExportCustomers", "out.xml"), CustomerCompany = new QuaberiaObject(QuaberiaObjectType.StaticValue, "acme"), CustomerCompanyOperator = OperatorEnum.cont };

            var run = WorkflowHost.SaveAndRun("b2bwave-export-vat-rules-customers", null, rules, customers);

            Assert.True(run.Workflow.Tasks.All(t => t.LastResult == ResultCode.Success), run.Log.All);
            Assert.Equal(new[] { "R1 Standard 20.0", "R2 Reduced 5.0" }, Records(rules.OutputFile).Select(r => (string)r.Element("integration_ref") + " " + (string)r.Element("vat_class").Element("name") + " " + (string)r.Element("vat_rate").Element("rate")));
            var exported = Records(customers.OutputFile).Select(r => r.Element("customer_info")).ToArray();
            Assert.Equal(new[] { "Ann", "Bob" }, exported.Select(c => (string)c.Element("name")));
            Assert.Equal(new[] { "Leeds" }, exported[0].Element("address_book").Elements("address").Select(a => (string)a.Element("city")));
            Assert.Null(exported[1].Element("address_book"));
        }

        [Fact]
        public void ExportOrdersGivesNewOrdersOfTheStatusWithCustomerAndProductsAndRefusesAnUnknownStatus()
        {
            using var zone = LocalZone.NewYork();
            var shop = Start();
            var pending = shop.Store.Add("status_orders", new JObject { ["name"] = "Pending" });
            var shipped = shop.Store.Add("status_orders", new JObject { ["name"] = "Shipped" });
            var ann = shop.Store.Add("customers", new JObject { ["name"] = "Ann", ["email"] = "ann@acme.test" });
            shop.Store.Add("addressbooks", new JObject { ["customer_id"] = ann["id"], ["city"] = "Leeds" });
            shop.Store.Add("products", new JObject { ["code"] = "MUG-1", ["name"] = "Mug" });
            shop.Store.Add("products", new JObject { ["code"] = "TEA-1", ["name"] = "Tea" });
            JObject Order(JObject status, string submitted, string email, string code) => shop.Store.Add("orders", new JObject
            {
                ["status_order_id"] = status["id"], ["submitted_at"] = submitted, ["customer_email"] = email,
                ["order_products"] = new JArray(new JObject { ["order_product"] = new JObject { ["product_code"] = code, ["quantity"] = "2" } })
            });
            var first = Order(pending, "2026-12-05T09:00:00Z", "ann@acme.test", "MUG-1");
            var second = Order(pending, "2026-12-06T09:00:00Z", "nobody@acme.test", "TEA-1");
            Order(shipped, "2026-12-07T09:00:00Z", "ann@acme.test", "MUG-1");
            Order(pending, "2026-11-20T09:00:00Z", "ann@acme.test", "MUG-1");
            Order(pending, "2026-12-01T03:00:00Z", "ann@acme.test", "MUG-1");
            var pointer = Pointer(shop.ApiToken);
            var export = new ExportOrders
            {
                ConnectionPointer = pointer, OutputFile = NewFile("ExportOrders", "out.xml"), SubmittedFrom = new DateTime(2026, 12, 1),
                OrderStatusList = new QuaberiaObject(QuaberiaObjectType.ListValue, new List<string> { "Pending" }),
                ExportCustomers = true, ExportCustomerAddressBook = true, ExportProducts = true
            };

            var run = WorkflowHost.SaveAndRun("b2bwave-export-orders", null, export);

            Assert.True(ResultCode.Success == run.Workflow.Tasks[0].LastResult, run.Log.All);
            var orders = Records(export.OutputFile).Select(r => r.Element("order_info")).ToArray();
            Assert.Equal(new[] { Id(first), Id(second) }, orders.Select(o => (string)o.Element("id")));
            Assert.Equal("Leeds", (string)orders[0].Element("customer").Element("address_book").Element("address").Element("city"));
            Assert.Null(orders[1].Element("customer"));
            Assert.Contains(run.Log.Warnings, w => w.Contains("nobody@acme.test"));
            Assert.Equal(new[] { "Mug", "Tea" }, orders.Select(o => (string)o.Element("order_products").Element("order_product").Element("order_product_info").Element("product").Element("name")));

            using (new LocalZone("Asia/Tokyo"))
            {
                var late = Order(pending, "2026-12-06T18:00:00Z", "ann@acme.test", "MUG-1");
                export.SubmittedFrom = new DateTime(2026, 12, 6, 17, 5, 0, DateTimeKind.Utc).ToLocalTime();
                run = WorkflowHost.SaveAndRun("b2bwave-export-orders-tokyo", null, export);
                Assert.Equal(new[] { Id(late) }, Records(export.OutputFile).Select(r => (string)r.Element("order_info").Element("id")));
            }

            export = new ExportOrders { ConnectionPointer = pointer, OutputFile = NewFile("ExportOrders", "refused.xml"), OrderStatusList = new QuaberiaObject(QuaberiaObjectType.ListValue, new List<string> { "Lost" }) };
            run = WorkflowHost.SaveAndRun("b2bwave-export-orders-unknown-status", null, export);
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("does not exist in B2B Wave: Lost"));
        }

        [Fact]
        public void ImportCustomersUpdatesByEmailCreatesTheRestWithTheirVATGroupAndPriceListAndRejectsOneWithoutACompany()
        {
            var shop = Start();
            var uk = shop.Store.Add("vat_groups", new JObject { ["name"] = "UK" });
            var eu = shop.Store.Add("vat_groups", new JObject { ["name"] = "EU" });
            var trade = shop.Store.Add("pricelists", new JObject { ["name"] = "Trade" });
            var ann = shop.Store.Add("customers", new JObject { ["name"] = "Ann", ["company_name"] = "Acme", ["email"] = "ann@acme.test" });
            var input = Input("ImportCustomers",
                new B2BWaveCustomer { customer = new Customer { email = "ann@acme.test", name = "Ann", company_name = "Acme Tools", vat_group = "UK", pricelist = "Trade" } },
                new B2BWaveCustomer { customer = new Customer { email = "bob@bobs.test", name = "Bob", company_name = "Bobs", vat_group = "EU", pricelist_id = Id(trade) } },
                new B2BWaveCustomer { customer = new Customer { email = "cy@cy.test", name = "Cy", vat_group = "UK", pricelist = "Trade" } });
            var import = new ImportCustomers { ConnectionPointer = Pointer(shop.ApiToken), InputFile = input, SuccessFile = NewFile("ImportCustomers", "success.xml"), FailFile = NewFile("ImportCustomers", "fail.xml") };

            var run = WorkflowHost.SaveAndRun("b2bwave-import-customers", null, import);

            Assert.True(ResultCode.Success == run.Workflow.Tasks[0].LastResult, run.Log.All);
            var customers = shop.Store["customers"];
            Assert.Equal(new[] { "ann@acme.test Acme Tools " + Id(uk) + " " + Id(trade), "bob@bobs.test Bobs " + Id(eu) + " " + Id(trade) },
                customers.Select(c => $"{c["email"]} {c["company_name"]} {c["vat_group_id"]} {c["pricelist_id"]}"));
            Assert.Equal(Id(ann), Id(customers[0]));
            Assert.Equal(2, Records(import.SuccessFile).Length);
            Assert.Contains("company_name", (string)Records(import.FailFile).Single().Element("errors"));
        }

        [Fact]
        public void ImportInventoryUpdatesSetsQuantitiesAndStockStatusByCodeAndRejectsAnUnknownCode()
        {
            var shop = Start();
            shop.Store.Add("products", new JObject { ["code"] = "MUG-1", ["name"] = "Mug", ["quantity"] = "1", ["quantities"] = new JArray(new JObject { ["warehouse_code"] = "MAIN", ["quantity"] = "1" }) });
            shop.Store.Add("products", new JObject { ["code"] = "TEA-1", ["name"] = "Tea", ["quantity"] = "0" });
            var input = Input("ImportInventoryUpdates",
                new Product { code = "MUG-1", quantities = new[] { new Quantity { warehouse_code = "MAIN", quantity = "7" }, new Quantity { warehouse_code = "EAST", quantity = "3" } } },
                new Product { code = "TEA-1", out_of_stock_status_id = "2", quantities = new[] { new Quantity { warehouse_code = "MAIN", quantity = "4" } } },
                new Product { code = "GONE-1", quantities = new[] { new Quantity { warehouse_code = "MAIN", quantity = "9" } } });
            var import = new ImportInventoryUpdates { ConnectionPointer = Pointer(shop.ApiToken), InputFile = input, SuccessFile = NewFile("ImportInventoryUpdates", "success.xml"), FailFile = NewFile("ImportInventoryUpdates", "fail.xml") };

            var run = WorkflowHost.SaveAndRun("b2bwave-import-inventory", null, import);

            Assert.True(ResultCode.Success == run.Workflow.Tasks[0].LastResult, run.Log.All);
            Assert.Equal(new[] { "MUG-1 10 ", "TEA-1 4 2" }, shop.Store["products"].Select(p => $"{p["code"]} {p["quantity"]} {p["out_of_stock_status_id"]}"));
            Assert.Equal(new[] { "MUG-1", "TEA-1" }, Records(import.SuccessFile).Select(r => (string)r.Element("code")));
            Assert.Equal("GONE-1", (string)Records(import.FailFile).Single().Element("code"));
        }

        [Fact]
        public void ImportOrderStatusTrackingAndPaymentUpdatesChangeTheOrdersAndRejectUnknownOrdersOrMissingTracking()
        {
            var shop = Start();
            var pending = shop.Store.Add("status_orders", new JObject { ["name"] = "Pending" });
            var shipped = shop.Store.Add("status_orders", new JObject { ["name"] = "Shipped" });
            var first = shop.Store.Add("orders", new JObject { ["status_order_id"] = pending["id"], ["submitted_at"] = "2026-12-05T09:00:00Z" });
            var second = shop.Store.Add("orders", new JObject { ["status_order_id"] = pending["id"], ["submitted_at"] = "2026-12-06T09:00:00Z" });
            var pointer = Pointer(shop.ApiToken);
            var status = new ImportOrderStatusUpdates
            {
                ConnectionPointer = pointer, SuccessFile = NewFile("ImportOrderStatusUpdates", "success.xml"), FailFile = NewFile("ImportOrderStatusUpdates", "fail.xml"),
                InputFile = Input("ImportOrderStatusUpdates", new OrderStatusUpdate { order_id = Id(first), status_order_id = Id(shipped) }, new OrderStatusUpdate { order_id = Id(second), status_order_id = Id(shipped) }, new OrderStatusUpdate { order_id = "999", status_order_id = Id(shipped) })
            };
            var tracking = new ImportOrderTrackingNumberUpdates
            {
                ConnectionPointer = pointer, SuccessFile = NewFile("ImportOrderTrackingNumberUpdates", "success.xml"), FailFile = NewFile("ImportOrderTrackingNumberUpdates", "fail.xml"),
                InputFile = Input("ImportOrderTrackingNumberUpdates", new OrderTrackingNumberUpdate { order_id = Id(first), shipping_tracking = "TRK1" }, new OrderTrackingNumberUpdate { order_id = Id(second), shipping_tracking = "TRK2" }, new OrderTrackingNumberUpdate { order_id = Id(first) })
            };
            var payment = new ImportOrderPaymentUpdates
            {
                ConnectionPointer = pointer, SuccessFile = NewFile("ImportOrderPaymentUpdates", "success.xml"), FailFile = NewFile("ImportOrderPaymentUpdates", "fail.xml"),
                InputFile = Input("ImportOrderPaymentUpdates",
                    new OrderPaymentUpdate { order_id = long.Parse(Id(first)), is_paid = true, paid_amount = 10.5m, payment_date_xml = new DateTime(2026, 12, 10) },
                    new OrderPaymentUpdate { order_id = long.Parse(Id(second)), is_paid = true, paid_amount = 20m, payment_date_xml = new DateTime(2026, 12, 11) },
                    new OrderPaymentUpdate { order_id = 999, is_paid = true })
            };

            var run = WorkflowHost.SaveAndRun("b2bwave-import-order-updates", null, status, tracking, payment);

            Assert.True(run.Workflow.Tasks.All(t => t.LastResult == ResultCode.Success), run.Log.All);
            Assert.Equal(new[] { "Shipped TRK1 True 10.5 2026-12-10", "Shipped TRK2 True 20 2026-12-11" },
                shop.Store["orders"].Select(o => $"{o["status_order_name"]} {o["shipping_tracking"]} {o["is_paid"]} {o["paid_amount"]} {o["payment_date"]}"));
            Assert.Contains("Shipped", (string)Records(status.SuccessFile)[0].Element("response"));
            foreach (var import in new[] { status.SuccessFile, tracking.SuccessFile, payment.SuccessFile })
            {
                Assert.Equal(2, Records(import).Length);
            }
            foreach (var import in new[] { status.FailFile, tracking.FailFile, payment.FailFile })
            {
                Assert.Single(Records(import));
            }
        }

        [Fact]
        public void ImportCustomerPricesAndPriceListsUpdateOrCreatePricesByCodeAndRejectUnknownProductsOrNamelessLists()
        {
            var shop = Start();
            var mug = shop.Store.Add("products", new JObject { ["code"] = "MUG-1", ["name"] = "Mug" });
            var tea = shop.Store.Add("products", new JObject { ["code"] = "TEA-1", ["name"] = "Tea" });
            var ann = shop.Store.Add("customers", new JObject { ["name"] = "Ann", ["company_name"] = "Acme", ["email"] = "ann@acme.test" });
            var bob = shop.Store.Add("customers", new JObject { ["name"] = "Bob", ["company_name"] = "Bobs", ["email"] = "bob@bobs.test" });
            var trade = shop.Store.Add("pricelists", new JObject { ["name"] = "Trade" });
            shop.Store.Add("product_prices", new JObject { ["product_id"] = mug["id"], ["pricelist_id"] = trade["id"], ["price"] = 4.0 });
            shop.Store.Add("product_customer_prices", new JObject { ["product_id"] = mug["id"], ["customer_id"] = ann["id"], ["price"] = 3.0 });
            var pointer = Pointer(shop.ApiToken);
            var customerPrices = new ImportCustomerPrices
            {
                ConnectionPointer = pointer, SuccessFile = NewFile("ImportCustomerPrices", "success.xml"), FailFile = NewFile("ImportCustomerPrices", "fail.xml"),
                InputFile = Input("ImportCustomerPrices",
                    new CustomerPrice { ProductCode = "MUG-1", CustomerEmail = "ann@acme.test", Price = 2.5 },
                    new CustomerPrice { ProductCode = "TEA-1", CustomerName = "Bobs", Price = 1.5 },
                    new CustomerPrice { ProductCode = "NOPE-1", CustomerEmail = "ann@acme.test", Price = 1 })
            };
            var priceLists = new ImportPriceLists
            {
                ConnectionPointer = pointer, SuccessFile = NewFile("ImportPriceLists", "success.xml"), FailFile = NewFile("ImportPriceLists", "fail.xml"),
                InputFile = Input("ImportPriceLists",
                    new PriceList { name = "Trade", ProductPrices = { new ProductPrice { ProductCode = "MUG-1", Price = 4.5 }, new ProductPrice { ProductCode = "TEA-1", Price = 2 } } },
                    new PriceList { name = "Retail", short_name = "R", ProductPrices = { new ProductPrice { ProductCode = "MUG-1", Price = 6 } } },
                    new PriceList { short_name = "X", ProductPrices = { new ProductPrice { ProductCode = "TEA-1", Price = 1 } } })
            };

            var run = WorkflowHost.SaveAndRun("b2bwave-import-prices", null, customerPrices, priceLists);

            Assert.True(run.Workflow.Tasks.All(t => t.LastResult == ResultCode.Success), run.Log.All);
            Assert.Equal(new[] { $"{Id(mug)} {Id(ann)} 2.5", $"{Id(tea)} {Id(bob)} 1.5" }, shop.Store["product_customer_prices"].Select(p => $"{p["product_id"]} {p["customer_id"]} {p["price"]}"));
            Assert.Single(Records(customerPrices.FailFile));
            var lists = shop.Store["pricelists"];
            Assert.Equal(new[] { "Trade", "Retail" }, lists.Select(l => (string)l["name"]));
            Assert.All(lists, l => Assert.Null(l["ProductPrices"]));
            Assert.Equal(new[] { $"{Id(mug)} {Id(trade)} 4.5", $"{Id(tea)} {Id(trade)} 2", $"{Id(mug)} {Id(lists[1])} 6" }, shop.Store["product_prices"].Select(p => $"{p["product_id"]} {p["pricelist_id"]} {p["price"]}"));
            Assert.Equal(2, Records(priceLists.SuccessFile).Length);
            Assert.Single(Records(priceLists.FailFile));
        }

        [Fact]
        public void ImportPriceListsSendsAPriceGivenByProductIdBesideARowWithoutAProduct()
        {
            var shop = Start();
            var tea = shop.Store.Add("products", new JObject { ["code"] = "TEA-1", ["name"] = "Tea" });
            var priceLists = new ImportPriceLists
            {
                ConnectionPointer = Pointer(shop.ApiToken), SuccessFile = NewFile("ImportPriceLists", "success.xml"), FailFile = NewFile("ImportPriceLists", "fail.xml"),
                InputFile = Input("ImportPriceLists",
                    new PriceList { name = "Trade", ProductPrices = { new ProductPrice { ProductId = Id(tea), Price = 2.5 }, new ProductPrice { Price = 1 } } })
            };

            var run = WorkflowHost.SaveAndRun("b2bwave-import-price-list-by-product-id", null, priceLists);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            var trade = shop.Store["pricelists"].Single();
            Assert.Equal(new[] { $"{Id(tea)} {Id(trade)} 2.5" }, shop.Store["product_prices"].Select(p => $"{p["product_id"]} {p["pricelist_id"]} {p["price"]}"));
        }

        [Fact]
        public void ImportProductsReadsBackAnExportedProductWhoseCustomFieldHoldsAnObject()
        {
            var shop = Start();
            var kitchen = shop.Store.Add("categories", new JObject { ["name"] = "Kitchen" });
            shop.Store.Add("products", new JObject { ["code"] = "MUG-1", ["name"] = "Mug", ["price1"] = "5", ["category_id"] = kitchen["id"], ["extras"] = new JObject { ["colour"] = "red", ["size"] = "L" } });
            var pointer = Pointer(shop.ApiToken);
            var export = new ExportProducts { ConnectionPointer = pointer, OutputFile = NewFile("ExportProducts", "out.xml") };
            var import = new ImportProducts { ConnectionPointer = pointer, InputFile = export.OutputFile, SuccessFile = NewFile("ImportProducts", "success.xml"), FailFile = NewFile("ImportProducts", "fail.xml") };

            var run = WorkflowHost.SaveAndRun("b2bwave-export-import-products", null, export, import);

            Assert.True(run.Workflow.Tasks.All(t => t.LastResult == ResultCode.Success), run.Log.All);
            Assert.Equal(new[] { "colour red", "size L" }, Records(import.SuccessFile).Single().Descendants("CustomField").Single().Elements().Select(e => e.Name + " " + e.Value));
        }
    }
}
