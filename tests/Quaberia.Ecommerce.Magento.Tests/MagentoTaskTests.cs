using System.Collections.Generic;
using System.Linq;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.MagentoV2.Objects;
using Quaberia.Tests.Shared;
using Xunit;
using static Quaberia.Ecommerce.Magento.Tests.MagentoShop;

namespace Quaberia.Ecommerce.Magento.Tests
{
    public class MagentoTaskTests
    {
        [Fact]
        public void ImportCustomersAddsAndUpdatesThemWithAddressesExportCustomersAndGroupsReadThemBackAndABadEmailOrAWrongKeyFail()
        {
            using (var api = Start())
            {
                api.Seed("customers", "customer_id", new Dictionary<string, object> { { "email", "bob@example.com" }, { "firstname", "Bob" }, { "lastname", "Old" }, { "group_id", "1" }, { "updated_at", "2026-01-01 10:00:00" } });
                var folder = WorkflowHost.NewFolder("magento-customers");
                var import = new UploadCustomers
                {
                    ConnectionPointer = Pointer(Valid),
                    InputFile = Input(folder, "customers.xml", "<ArrayOfCustomer>" +
                        "<Customer><email>ann@example.com</email><firstname>Ann</firstname><lastname>Lee</lastname><group_id>Wholesale</group_id>" +
                        "<default_billing_address><firstname>Ann</firstname><lastname>Lee</lastname><street>1 High St</street><city>Leeds</city><postcode>LS1 1AA</postcode><country_id>GB</country_id></default_billing_address></Customer>" +
                        "<Customer><email>carl-at-example</email><firstname>Carl</firstname><lastname>Ray</lastname></Customer>" +
                        "<Customer><email>bob@example.com</email><firstname>Bob</firstname><lastname>New</lastname><updated_at>2030-01-01 00:00:00</updated_at></Customer>" +
                        "</ArrayOfCustomer>"),
                    SuccessFile = File(folder, "customers-success.xml"),
                    FailFile = File(folder, "customers-fail.xml")
                };

                var run = WorkflowHost.SaveAndRun("magento-import-customers", null, import);

                Assert.True(run.Workflow.Tasks[0].LastResult == ResultCode.Success, run.Log.All);
                var customers = api.Table("customers");
                Assert.Equal(new[] { "bob@example.com:New:1", "ann@example.com:Lee:2" }, customers.Select(c => c.Get("email") + ":" + c.Get("lastname") + ":" + c.Get("group_id")));
                var address = api.Table("addresses").Single();
                Assert.Equal(new[] { customers[1].Get("customer_id"), "Leeds", address.Get("customer_address_id") }, new[] { address.Get("customer_id"), address.Get("city"), customers[1].Get("default_billing") });
                Assert.Equal(new[] { "ann@example.com", "bob@example.com" }, Records(import.SuccessFile).Select(r => r.Value("email")));
                Assert.Contains("the provided email address is not valid", Records(import.FailFile).Single().Value("Message"));

                var export = new DownloadCustomers { ConnectionPointer = Pointer(Valid), OutputFile = File(folder, "export.xml"), DownloadAll = true };
                run = WorkflowHost.SaveAndRun("magento-export-customers", null, export);

                Assert.True(run.Workflow.Tasks[0].LastResult == ResultCode.Success, run.Log.All);
                var exported = Records(export.OutputFile);
                Assert.Equal(new[] { "bob@example.com", "ann@example.com" }, exported.Select(r => r.Value("email")));
                Assert.Equal("Leeds", exported[1].Element("default_billing_address").Value("city"));

                var groups = new DownloadCustomerGroups { ConnectionPointer = Pointer(Valid), OutputFile = File(folder, "groups.xml") };
                run = WorkflowHost.SaveAndRun("magento-export-groups", null, groups);

                Assert.True(run.Workflow.Tasks[0].LastResult == ResultCode.Success, run.Log.All);
                Assert.Equal(new[] { "NOT LOGGED IN", "General", "Wholesale", "Retailer" }, Records(groups.OutputFile).Select(r => r.Value("customer_group_code")));

                export = new DownloadCustomers { ConnectionPointer = Pointer(WrongKey), OutputFile = File(folder, "export-wrong.xml"), DownloadAll = true };
                run = WorkflowHost.SaveAndRun("magento-export-customers-wrong", null, export);

                Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
                Assert.Contains("Access denied.", run.Log.All);
            }
        }

        [Fact]
        public void ExportOrdersReadsTheStageSinceTheLastRunUpdateOrdersSetsTheirStatusWithACommentExportStoresAndAnUnknownOrderFails()
        {
            using var zone = LocalZone.NewYork();
            using (var api = Start())
            {
                api.SeedOrder("100000001", "pending", "ann@example.com", "2026-01-02 10:00:00", ("MUG", 2, 5.0), ("TEA", 1, 3.0));
                api.SeedOrder("100000002", "pending", "bob@example.com", "2026-01-02 11:00:00", ("MUG", 1, 5.0));
                api.SeedOrder("100000003", "processing", "cat@example.com", "2026-01-03 11:00:00", ("TEA", 1, 3.0));
                api.SeedOrder("100000004", "pending", "dan@example.com", "2024-06-01 10:00:00", ("TEA", 1, 3.0));
                var folder = WorkflowHost.NewFolder("magento-orders");
                var export = new DownloadOrders
                {
                    ConnectionPointer = Pointer(Valid),
                    OutputFile = File(folder, "orders.xml"),
                    DownloadStage = new QuaberiaObject(QuaberiaObjectType.StaticValue, "pending"),
                    DownloadFrom = new System.DateTime(2026, 1, 2, 9, 0, 0, System.DateTimeKind.Utc).ToLocalTime()
                };

                var run = WorkflowHost.SaveAndRun("magento-export-orders", null, export);

                Assert.True(run.Workflow.Tasks[0].LastResult == ResultCode.Success, run.Log.All);
                var orders = Records(export.OutputFile);
                Assert.Equal(new[] { "100000001", "100000002" }, orders.Select(o => o.Value("increment_id")));
                Assert.Equal(new[] { "MUG", "TEA" }, orders[0].Element("items").Elements().Select(i => i.Value("sku")));
                Assert.Equal("Leeds", orders[0].Element("billing_address").Value("city"));
                // The next run takes the orders updated after the newest exported (the shop's times are UTC).
                Assert.Equal(new System.DateTime(2026, 1, 2, 11, 0, 0, System.DateTimeKind.Utc).ToLocalTime(), ((DownloadOrders)run.Workflow.Tasks[0]).DownloadFrom);

                var update = new UpdateOrders
                {
                    ConnectionPointer = Pointer(Valid),
                    NotifyStage = new QuaberiaObject(QuaberiaObjectType.StaticValue, "complete"),
                    InputFile = Input(folder, "statuses.xml", "<ArrayOfOrderInfo>" +
                        "<OrderInfo><increment_id>100000001</increment_id><comment>Packed</comment><external_id>PO-1</external_id></OrderInfo>" +
                        "<OrderInfo><increment_id>100000999</increment_id></OrderInfo>" +
                        "<OrderInfo><increment_id>100000002</increment_id></OrderInfo>" +
                        "</ArrayOfOrderInfo>"),
                    SuccessFile = File(folder, "statuses-success.xml"),
                    FailFile = File(folder, "statuses-fail.xml")
                };
                var again = new DownloadOrders { ConnectionPointer = Pointer(Valid), OutputFile = File(folder, "orders-again.xml"), DownloadAll = true };
                run = WorkflowHost.SaveAndRun("magento-update-orders", null, update, again);

                Assert.True(run.Workflow.Tasks[0].LastResult == ResultCode.Success, run.Log.All);
                var held = api.Table("orders");
                Assert.Equal(new[] { "complete", "complete", "processing", "pending" }, held.Select(o => o.Get("status")));
                Assert.Equal(new[] { "Packed", "Order updated by Quaberia." }, held.Take(2).Select(o => ((Dictionary<string, object>)((List<object>)o["status_history"]).Single()).Get("comment")));
                Assert.Equal(new[] { "100000001", "100000002" }, Records(update.SuccessFile).Select(r => r.Value("increment_id")));
                Assert.Equal("Requested order not exists.", Records(update.FailFile).Single().Value("Message"));
                Assert.Equal(new[] { "PO-1", "", "", "" }, Records(again.OutputFile).Select(o => o.Value("external_id")));

                var stores = new DownloadStores { ConnectionPointer = Pointer(Valid), OutputFile = File(folder, "stores.xml") };
                run = WorkflowHost.SaveAndRun("magento-export-stores", null, stores);

                Assert.True(run.Workflow.Tasks[0].LastResult == ResultCode.Success, run.Log.All);
                Assert.Equal("Default Store View", Records(stores.OutputFile).Single().Value("name"));
                Assert.Equal(stores.OutputFile.Value, run.Workflow.LastOutput.Value);
            }
        }

        [Fact]
        public void ImportInvoicesShipmentsAndCreditMemosPostThemOnTheirOrdersTheExportsReadThemBackAndUnknownOrTooLargeOrUninvoicedOrdersFail()
        {
            using (var api = Start())
            {
                api.SeedOrder("100000001", "pending", "ann@example.com", "2026-01-02 10:00:00", ("MUG", 2, 5.0), ("TEA", 1, 3.0));
                api.SeedOrder("100000002", "pending", "bob@example.com", "2026-01-03 10:00:00", ("MUG", 1, 5.0));
                api.SeedOrder("100000003", "pending", "cat@example.com", "2026-01-03 11:00:00", ("TEA", 1, 3.0));
                var folder = WorkflowHost.NewFolder("magento-documents");
                var invoices = new UploadInvoices
                {
                    ConnectionPointer = Pointer(Valid),
                    InputFile = Input(folder, "invoices.xml", "<ArrayOfInvoiceInfo>" +
                        "<InvoiceInfo><order_increment_id>100000001</order_increment_id><external_id>INV-1</external_id><items><InvoiceProduct><sku>MUG</sku><qty>1</qty></InvoiceProduct></items></InvoiceInfo>" +
                        "<InvoiceInfo><order_increment_id>100000009</order_increment_id></InvoiceInfo>" +
                        "<InvoiceInfo><order_increment_id>100000002</order_increment_id></InvoiceInfo>" +
                        "</ArrayOfInvoiceInfo>"),
                    SuccessFile = File(folder, "invoices-success.xml"),
                    FailFile = File(folder, "invoices-fail.xml")
                };

                var exportInvoices = new DownloadInvoices { ConnectionPointer = Pointer(Valid), OutputFile = File(folder, "invoices-export.xml"), DownloadAll = true };
                var run = WorkflowHost.SaveAndRun("magento-import-invoices", null, invoices, exportInvoices);

                Assert.True(run.Workflow.Tasks[0].LastResult == ResultCode.Success, run.Log.All);
                var orders = api.Table("orders");
                System.Func<int, string, string> line = (order, field) => string.Join(",", ((List<object>)orders[order]["items"]).Select(i => ((Dictionary<string, object>)i).Get(field)));
                Assert.Equal(new[] { "1,0", "1" }, new[] { line(0, "qty_invoiced"), line(1, "qty_invoiced") });
                Assert.Equal(new[] { "100000001", "100000002" }, Records(invoices.SuccessFile).Select(r => r.Value("increment_id")));
                Assert.Equal("100000009", Records(invoices.FailFile).Single().Value("order_increment_id"));
                Assert.Contains("The order 100000009 you have attempted to invoice does not exist in Magento.", run.Log.All);
                Assert.True(run.Workflow.Tasks[1].LastResult == ResultCode.Success, run.Log.All);
                var exported = Records(exportInvoices.OutputFile);
                Assert.Equal(new[] { "100000001:MUG:1:INV-1", "100000002:MUG:1:" }, exported.Select(i => i.Value("order_increment_id") + ":" + i.Element("items").Elements().Single().Value("sku") + ":" + i.Element("items").Elements().Single().Value("qty") + ":" + i.Value("external_id")));

                var shipments = new UploadShipments
                {
                    ConnectionPointer = Pointer(Valid),
                    InputFile = Input(folder, "shipments.xml", "<ArrayOfItemShipment>" +
                        "<ItemShipment><order_increment_id>100000001</order_increment_id><tracking_number>TRK1</tracking_number><items><ShipmentItem><sku>TEA</sku><qty>1</qty></ShipmentItem></items></ItemShipment>" +
                        "<ItemShipment><order_increment_id>100000001</order_increment_id><items><ShipmentItem><sku>MUG</sku><qty>5</qty></ShipmentItem></items></ItemShipment>" +
                        "<ItemShipment><order_increment_id>100000002</order_increment_id><tracking_number>TRK2</tracking_number></ItemShipment>" +
                        "</ArrayOfItemShipment>"),
                    SuccessFile = File(folder, "shipments-success.xml"),
                    FailFile = File(folder, "shipments-fail.xml")
                };
                run = WorkflowHost.SaveAndRun("magento-import-shipments", null, shipments);

                Assert.True(run.Workflow.Tasks[0].LastResult == ResultCode.Success, run.Log.All);
                Assert.Equal(new[] { "0,1", "1" }, new[] { line(0, "qty_shipped"), line(1, "qty_shipped") });
                Assert.Equal(new[] { "100000001:TRK1", "100000002:TRK2" }, api.Table("shipments").Select(s => s.Get("order_increment_id") + ":" + ((Dictionary<string, object>)((List<object>)s["tracks"]).Single()).Get("number")));
                Assert.Equal(new[] { "100000001", "100000002" }, Records(shipments.SuccessFile).Select(r => r.Value("order_increment_id")));
                Assert.Equal("The invoice quantity for the item with sku 'MUG' exceeds the quantity left to be invoiced: 2.", Records(shipments.FailFile).Single().Value("Message"));

                var memos = new UploadCreditMemos
                {
                    ConnectionPointer = Pointer(Valid),
                    InputFile = Input(folder, "memos.xml", "<ArrayOfCreditMemo>" +
                        "<CreditMemo><order_increment_id>100000001</order_increment_id><external_id>RMA-1</external_id></CreditMemo>" +
                        "<CreditMemo><order_increment_id>100000003</order_increment_id></CreditMemo>" +
                        "<CreditMemo><order_increment_id>100000002</order_increment_id></CreditMemo>" +
                        "</ArrayOfCreditMemo>"),
                    SuccessFile = File(folder, "memos-success.xml"),
                    FailFile = File(folder, "memos-fail.xml")
                };
                var exportMemos = new DownloadCreditMemos { ConnectionPointer = Pointer(Valid), OutputFile = File(folder, "memos-export.xml"), DownloadAll = true };
                // The export runs in the import's workflow, so it reads back the ids the import kept.
                run = WorkflowHost.SaveAndRun("magento-import-memos", null, memos, exportMemos);

                Assert.True(run.Workflow.Tasks[0].LastResult == ResultCode.Success, run.Log.All);
                Assert.Equal(new[] { "1,0", "1" }, new[] { line(0, "qty_refunded"), line(1, "qty_refunded") });
                Assert.Equal(new[] { "100000001", "100000002" }, Records(memos.SuccessFile).Select(r => r.Value("increment_id")));
                Assert.Equal("100000003", Records(memos.FailFile).Single().Value("order_increment_id"));
                Assert.Contains("There is no invoice associated with order '100000003'.", run.Log.All);
                Assert.True(run.Workflow.Tasks[1].LastResult == ResultCode.Success, run.Log.All);
                Assert.Equal(new[] { "100000001:MUG:RMA-1", "100000002:MUG:" }, Records(exportMemos.OutputFile).Select(m => m.Value("order_increment_id") + ":" + m.Element("items").Elements().Single().Value("sku") + ":" + m.Value("external_id")));
            }
        }

        [Fact]
        public void ImportProductsCreatesAndUpdatesThemWithCategoriesAndStockTheStockPriceAndImageImportsSetThemExportProductsReadsThemAndBadRecordsFail()
        {
            using (var api = Start())
            {
                api.Seed("products", "product_id", new Dictionary<string, object> { { "sku", "MUG" }, { "name", "Mug" }, { "type", "simple" }, { "set", "4" }, { "price", "5" },
                    { "media", new List<object> { new Dictionary<string, object> { { "file", "/m/u/mug-old.jpg" }, { "label", "Back" }, { "position", "9" } } } } });
                var folder = WorkflowHost.NewFolder("magento-products");
                var products = new UploadProducts
                {
                    ConnectionPointer = Pointer(Valid),
                    CategoryLookupSetting = new CategoryLookupSetting { Enabled = true, CategoryCreateSetting = new CategoryCreateSetting { Enabled = true } },
                    InputFile = Input(folder, "products.xml", "<ArrayOfProduct>" +
                        "<Product><sku>TEA</sku><type>simple</type><set>4</set><name>Green Tea</name><price>3</price><qty>7</qty>" +
                        "<Fields><Field><Name>category_structure</Name><Value>Default Category;Drinks</Value></Field></Fields></Product>" +
                        "<Product><sku>BAD</sku><type>simple</type><set>4</set><name>Bad</name><price>abc</price></Product>" +
                        "<Product><sku>MUG</sku><name>Big Mug</name><price>6.5</price></Product>" +
                        "</ArrayOfProduct>"),
                    SuccessFile = File(folder, "products-success.xml"),
                    FailFile = File(folder, "products-fail.xml")
                };

                var run = WorkflowHost.SaveAndRun("magento-import-products", null, products);

                Assert.True(run.Workflow.Tasks[0].LastResult == ResultCode.Success, run.Log.All);
                var held = api.Table("products");
                Assert.Equal(new[] { "MUG:Big Mug:6.5:", "TEA:Green Tea:3:7" }, held.Select(p => p.Get("sku") + ":" + p.Get("name") + ":" + p.Get("price") + ":" + p.Get("qty")));
                var drinks = api.Table("categories").Single(c => c.Get("name") == "Drinks");
                Assert.Equal(new object[] { "2", drinks.Get("category_id") }, new[] { drinks.Get("parent_id"), ((List<object>)held[1]["category_ids"]).Single() });
                Assert.Equal(new[] { "TEA", "MUG" }, Records(products.SuccessFile).Select(r => r.Value("sku")));
                Assert.Contains("The value provided for price is not a valid number", Records(products.FailFile).Single().Value("Message"));

                var stock = new UploadInventory
                {
                    ConnectionPointer = Pointer(Valid),
                    InputFile = Input(folder, "stock.xml", "<ArrayOfInventory>" +
                        "<Inventory><sku>MUG</sku><qty>10</qty><is_in_stock>1</is_in_stock></Inventory>" +
                        "<Inventory><sku>NOPE</sku><qty>1</qty></Inventory>" +
                        "<Inventory><sku>TEA</sku><qty>0</qty><is_in_stock>0</is_in_stock></Inventory>" +
                        "</ArrayOfInventory>"),
                    SuccessFile = File(folder, "stock-success.xml"),
                    FailFile = File(folder, "stock-fail.xml")
                };
                run = WorkflowHost.SaveAndRun("magento-import-stock", null, stock);

                Assert.True(run.Workflow.Tasks[0].LastResult == ResultCode.Success, run.Log.All);
                Assert.Equal(new[] { "MUG:10:1", "TEA:0:0" }, held.Select(p => p.Get("sku") + ":" + p.Get("qty") + ":" + p.Get("is_in_stock")));
                Assert.Equal("Product with SKU NOPE does not exist", Records(stock.FailFile).Single().Value("Message"));

                var tiers = new UploadPriceLists
                {
                    ConnectionPointer = Pointer(Valid),
                    InputFile = Input(folder, "tiers.xml", "<ArrayOfProductPrice>" +
                        "<ProductPrice><sku>MUG</sku><prices><ProductTierPrice><customer_group_id>Wholesale</customer_group_id><qty>10</qty><price>4</price></ProductTierPrice>" +
                        "<ProductTierPrice><customer_group_id>1</customer_group_id><qty>5</qty><price>4.5</price></ProductTierPrice></prices></ProductPrice>" +
                        "<ProductPrice><sku>TEA</sku><prices><ProductTierPrice><customer_group_id>Nobody</customer_group_id><qty>2</qty><price>2</price></ProductTierPrice></prices></ProductPrice>" +
                        "<ProductPrice><sku>NOPE</sku><prices><ProductTierPrice><customer_group_id>1</customer_group_id><qty>2</qty><price>2</price></ProductTierPrice></prices></ProductPrice>" +
                        "</ArrayOfProductPrice>"),
                    SuccessFile = File(folder, "tiers-success.xml"),
                    FailFile = File(folder, "tiers-fail.xml")
                };
                run = WorkflowHost.SaveAndRun("magento-import-tiers", null, tiers);

                Assert.True(run.Workflow.Tasks[0].LastResult == ResultCode.Success, run.Log.All);
                Assert.Equal(new[] { "2:10:4", "1:5:4.5" }, ((List<object>)held[0]["tier_price"]).Cast<Dictionary<string, object>>().Select(t => t.Get("customer_group_id") + ":" + t.Get("qty") + ":" + t.Get("price")));
                Assert.False(held[1].ContainsKey("tier_price"));
                Assert.Equal("MUG", Records(tiers.SuccessFile).Single().Value("sku"));
                Assert.Equal(new[] { "Customer group Nobody not found for product with SKU TEA", "Product with SKU NOPE does not exist" }, Records(tiers.FailFile).Select(r => r.Value("Message")));

                var groups = new UploadGroupPrices
                {
                    ConnectionPointer = Pointer(Valid),
                    InputFile = Input(folder, "groups.xml", "<ArrayOfProduct>" +
                        "<Product><sku>MUG</sku><group_price><ProductGroupPrice><cust_group>Wholesale</cust_group><price>4.2</price></ProductGroupPrice>" +
                        "<ProductGroupPrice><cust_group>3</cust_group><price>4.8</price></ProductGroupPrice></group_price></Product>" +
                        "<Product><sku>TEA</sku></Product>" +
                        "</ArrayOfProduct>"),
                    SuccessFile = File(folder, "groups-success.xml"),
                    FailFile = File(folder, "groups-fail.xml")
                };
                run = WorkflowHost.SaveAndRun("magento-import-group-prices", null, groups);

                Assert.True(run.Workflow.Tasks[0].LastResult == ResultCode.Success, run.Log.All);
                Assert.Equal(new[] { "2:4.2", "3:4.8" }, ((List<object>)held[0]["group_price"]).Cast<Dictionary<string, object>>().Select(g => g.Get("cust_group") + ":" + g.Get("price")));
                Assert.Equal("MUG", Records(groups.SuccessFile).Single().Value("sku"));
                Assert.Equal("Skipping product, no group prices specified: TEA", Records(groups.FailFile).Single().Value("Message"));

                var images = new UploadImages
                {
                    ConnectionPointer = Pointer(Valid),
                    InputFile = Input(folder, "images.xml", "<ArrayOfProductMedia>" +
                        "<ProductMedia><sku>MUG</sku><data><ProductImage><file><name>mug-front</name><content>" + System.Convert.ToBase64String(new byte[] { 1, 2, 3 }) + "</content><mime>image/jpeg</mime></file><label>Front</label><position>1</position><types><string>image</string></types></ProductImage>" +
                        "<ProductImage><label>Back</label><position>2</position></ProductImage></data></ProductMedia>" +
                        "<ProductMedia><product_id>abc</product_id></ProductMedia>" +
                        "</ArrayOfProductMedia>"),
                    SuccessFile = File(folder, "images-success.xml"),
                    FailFile = File(folder, "images-fail.xml")
                };
                run = WorkflowHost.SaveAndRun("magento-import-images", null, images);

                Assert.True(run.Workflow.Tasks[0].LastResult == ResultCode.Success, run.Log.All);
                Assert.Equal(new[] { "/m/u/mug-old.jpg:Back:2", "/m/u/mug-front.jpg:Front:1" }, ((List<object>)held[0]["media"]).Cast<Dictionary<string, object>>().Select(m => m.Get("file") + ":" + m.Get("label") + ":" + m.Get("position")));
                Assert.Equal(new[] { "/m/u/mug-front.jpg", "/m/u/mug-old.jpg" }, Records(images.SuccessFile).Single().Descendants("name").Select(n => n.Value));
                Assert.Contains("Unable to parse the product_id. 'abc' is not a valid integer value.", Records(images.FailFile).Single().Value("Message"));

                var export = new DownloadProducts { ConnectionPointer = Pointer(Valid), OutputFile = File(folder, "export.xml"), DownloadAll = true, DownloadDetails = true };
                run = WorkflowHost.SaveAndRun("magento-export-products", null, export);

                Assert.True(run.Workflow.Tasks[0].LastResult == ResultCode.Success, run.Log.All);
                Assert.Equal(new[] { "MUG:6.5:10", "TEA:3:0" }, Records(export.OutputFile).Select(p => p.Value("sku") + ":" + p.Value("price") + ":" + p.Value("qty")));
            }
        }

        [Fact]
        public void ImportCategoriesAndAttributesAddAndUpdateThemWithOptionsTheirExportsReadThemBackAndNamelessRecordsOrUnknownSetsFail()
        {
            using (var api = Start())
            {
                api.Seed("attributes", "attribute_id", new Dictionary<string, object> { { "attribute_code", "size" }, { "frontend_input", "select" },
                    { "options", new List<object> { new Dictionary<string, object> { { "value", "50" }, { "label", "Small" } } } } });
                var folder = WorkflowHost.NewFolder("magento-catalog");
                var categories = new UploadProductCategories
                {
                    ConnectionPointer = Pointer(Valid),
                    InputFile = Input(folder, "categories.xml", "<ArrayOfCategory>" +
                        "<Category><name>Drinks</name><parent_id>2</parent_id><is_active>1</is_active></Category>" +
                        "<Category><parent_id>2</parent_id><is_active>1</is_active></Category>" +
                        "<Category><name>Default Category</name><parent_id>1</parent_id><description>Main</description></Category>" +
                        "</ArrayOfCategory>"),
                    SuccessFile = File(folder, "categories-success.xml"),
                    FailFile = File(folder, "categories-fail.xml")
                };

                var run = WorkflowHost.SaveAndRun("magento-import-categories", null, categories);

                Assert.True(run.Workflow.Tasks[0].LastResult == ResultCode.Success, run.Log.All);
                Assert.Equal(new[] { "0:Root Catalog:", "1:Default Category:Main", "2:Drinks:" }, api.Table("categories").Select(c => c.Get("parent_id") + ":" + c.Get("name") + ":" + c.Get("description")));
                Assert.Equal(new[] { "Drinks:Default Category", "Default Category:Root Catalog" }, Records(categories.SuccessFile).Select(r => r.Value("name") + ":" + r.Value("parent_name")));
                Assert.Contains("name is required", Records(categories.FailFile).Single().Value("Message"));

                var exportCategories = new DownloadProductCategories { ConnectionPointer = Pointer(Valid), OutputFile = File(folder, "categories-export.xml") };
                run = WorkflowHost.SaveAndRun("magento-export-categories", null, exportCategories);

                Assert.True(run.Workflow.Tasks[0].LastResult == ResultCode.Success, run.Log.All);
                Assert.Equal(new[] { "Root Catalog:", "Default Category:Root Catalog", "Drinks:Default Category" }, Records(exportCategories.OutputFile).Select(r => r.Value("name") + ":" + r.Value("parent_name")));

                var attributes = new UploadProductAttributes
                {
                    ConnectionPointer = Pointer(Valid),
                    InputFile = Input(folder, "attributes.xml", "<ArrayOfProductAttribute>" +
                        "<ProductAttribute><attribute_code>colour</attribute_code><external_id>ATT-1</external_id><frontend_input>select</frontend_input><options><ProductAttributeOption><label>Red</label></ProductAttributeOption><ProductAttributeOption><label>Blue</label></ProductAttributeOption></options></ProductAttribute>" +
                        "<ProductAttribute><frontend_input>text</frontend_input></ProductAttribute>" +
                        "<ProductAttribute><attribute_code>size</attribute_code><options><ProductAttributeOption><label>Small</label></ProductAttributeOption><ProductAttributeOption><label>Large</label></ProductAttributeOption></options></ProductAttribute>" +
                        "</ArrayOfProductAttribute>"),
                    SuccessFile = File(folder, "attributes-success.xml"),
                    FailFile = File(folder, "attributes-fail.xml")
                };
                var exportAttributes = new DownloadProductAttributes { ConnectionPointer = Pointer(Valid), OutputFile = File(folder, "attributes-export.xml") };
                run = WorkflowHost.SaveAndRun("magento-import-attributes", null, attributes, exportAttributes);

                Assert.True(run.Workflow.Tasks[0].LastResult == ResultCode.Success, run.Log.All);
                Assert.Equal(new[] { "size:Small,Large", "colour:Red,Blue" }, api.Table("attributes").Select(a => a.Get("attribute_code") + ":" + string.Join(",", ((List<object>)a["options"]).Cast<Dictionary<string, object>>().Select(o => o.Get("label")))));
                var added = Records(attributes.SuccessFile);
                Assert.Equal(new[] { "colour", "size" }, added.Select(r => r.Value("attribute_code")));
                Assert.Equal(new[] { "Red", "Blue" }, added[0].Descendants("ProductAttributeOption").Where(o => o.Value("value") != null).Select(o => o.Value("label")));
                Assert.Contains("Attribute code is invalid or already exists.", Records(attributes.FailFile).Single().Value("Message"));
                Assert.True(run.Workflow.Tasks[1].LastResult == ResultCode.Success, run.Log.All);
                Assert.Equal(new[] { "size:select:", "colour:select:ATT-1" }, Records(exportAttributes.OutputFile).Select(r => r.Value("attribute_code") + ":" + r.Value("frontend_input") + ":" + r.Value("external_id")));

                var options = new DownloadProductAttributeOptions { ConnectionPointer = Pointer(Valid), OutputFile = File(folder, "options.xml"), Attribute = new QuaberiaObject(QuaberiaObjectType.StaticValue, "colour") };
                run = WorkflowHost.SaveAndRun("magento-export-options", null, options);

                Assert.True(run.Workflow.Tasks[0].LastResult == ResultCode.Success, run.Log.All);
                Assert.Equal(new[] { "colour:Red", "colour:Blue" }, Records(options.OutputFile).Select(r => r.Value("attribute") + ":" + r.Value("label")));

                options = new DownloadProductAttributeOptions { ConnectionPointer = Pointer(Valid), OutputFile = File(folder, "options-none.xml"), Attribute = new QuaberiaObject(QuaberiaObjectType.StaticValue, "weight") };
                run = WorkflowHost.SaveAndRun("magento-export-options-unknown", null, options);

                Assert.Equal(ResultCode.ConnectionFailed, run.Workflow.Tasks[0].LastResult);
                Assert.Contains("Requested attribute not found.", run.Log.All);

                exportAttributes = new DownloadProductAttributes { ConnectionPointer = Pointer(Valid), OutputFile = File(folder, "attributes-none.xml"), AttributeSetId = new QuaberiaObject(QuaberiaObjectType.StaticValue, "9") };
                run = WorkflowHost.SaveAndRun("magento-export-attributes-unknown", null, exportAttributes);

                Assert.Equal(ResultCode.ConnectionFailed, run.Workflow.Tasks[0].LastResult);
                Assert.Contains("Attribute set not exists.", run.Log.All);

                api.Table("sets").Add(new Dictionary<string, object> { { "set_id", "10" }, { "name", "Clothing" } });
                exportAttributes = new DownloadProductAttributes { ConnectionPointer = Pointer(Valid), OutputFile = File(folder, "attributes-all.xml"), AttributeSetId = new QuaberiaObject(QuaberiaObjectType.StaticValue, "") };
                run = WorkflowHost.SaveAndRun("magento-export-attributes-all", null, exportAttributes);

                Assert.True(run.Workflow.Tasks[0].LastResult == ResultCode.Success, run.Log.All);
                Assert.Equal(new[] { "size", "colour" }, Records(exportAttributes.OutputFile).Select(r => r.Value("attribute_code")));
            }
        }

        [Fact]
        public void ImportTierPricesKeepsTheirWebsiteAndGivesATierWithoutAGroupToAllGroupsBesideAStandardPriceList()
        {
            using (var api = Start())
            {
                api.Seed("products", "product_id", new Dictionary<string, object> { { "sku", "MUG" }, { "name", "Mug" }, { "type", "simple" }, { "set", "4" }, { "price", "5" } });
                var folder = WorkflowHost.NewFolder("magento-tier-prices");
                var tiers = new UploadPriceLists
                {
                    ConnectionPointer = Pointer(Valid),
                    StandardPriceList = new QuaberiaObject(QuaberiaObjectType.StaticValue, "Standard"),
                    InputFile = Input(folder, "tiers.xml", "<ArrayOfProductPrice><ProductPrice><sku>MUG</sku><prices>" +
                        "<ProductTierPrice><customer_group_id>1</customer_group_id><website>1</website><qty>5</qty><price>4.5</price></ProductTierPrice>" +
                        "<ProductTierPrice><qty>10</qty><price>4</price></ProductTierPrice></prices></ProductPrice></ArrayOfProductPrice>"),
                    SuccessFile = File(folder, "tiers-success.xml"),
                    FailFile = File(folder, "tiers-fail.xml")
                };

                var run = WorkflowHost.SaveAndRun("magento-import-tiers-website", null, tiers);

                Assert.True(run.Workflow.Tasks[0].LastResult == ResultCode.Success, run.Log.All);
                var held = api.Table("products").Single();
                Assert.Equal(new[] { "1:1:5:4.5", "32000::10:4" }, ((List<object>)held["tier_price"]).Cast<Dictionary<string, object>>().Select(t => t.Get("customer_group_id") + ":" + t.Get("website") + ":" + t.Get("qty") + ":" + t.Get("price")));
            }
        }

        [Fact]
        public void ImportAttributesAcceptsTheAttributeSetByName()
        {
            using (var api = Start())
            {
                var folder = WorkflowHost.NewFolder("magento-attributes-by-set-name");
                var attributes = new UploadProductAttributes
                {
                    ConnectionPointer = Pointer(Valid),
                    AttributeSet = new QuaberiaObject(QuaberiaObjectType.StaticValue, "Default"),
                    InputFile = Input(folder, "attributes.xml", "<ArrayOfProductAttribute><ProductAttribute><attribute_code>colour</attribute_code><frontend_input>text</frontend_input></ProductAttribute></ArrayOfProductAttribute>"),
                    SuccessFile = File(folder, "attributes-success.xml"),
                    FailFile = File(folder, "attributes-fail.xml")
                };

                var run = WorkflowHost.SaveAndRun("magento-import-attributes-by-set-name", null, attributes);

                Assert.True(run.Workflow.Tasks[0].LastResult == ResultCode.Success, run.Log.All);
                Assert.Equal(new[] { "colour" }, api.Table("attributes").Select(a => a.Get("attribute_code")));
            }
        }
    }
}
